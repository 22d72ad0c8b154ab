/*
 * Server reply with a channel name, a count-prefixed list of users and a page number. Each user is
 * written as a nested message carrying its own version, and migration forwards the target version
 * to each user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerChannelInfoResponse : MessageBase
    {
        public string ChannelName { get; set; }
        public List<UserInfo> Users { get; set; } = new List<UserInfo>();
        public int Page { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName, Encoding.UTF8);
            // The layout is name, user count, that many user entries, then Page; the reader
            // mirrors this order exactly.
            writer.Write(Users.Count);
            foreach (var user in Users)
            {
                user.Serialize(writer);
            }
            // Page is written on every version, unlike ClientChannelInfoRequest, which only sends
            // it from 0.6.
            writer.Write(Page);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            // Cleared before reading so a reused instance never mixes old and new users.
            Users.Clear();
            var userCount = reader.ReadInt32();
            for (var i = 0; i < userCount; i++)
            {
                var user = new UserInfo();
                user.Deserialize(reader);
                Users.Add(user);
            }
            Page = reader.ReadInt32();
            base.DeserializeInternal(reader);
        }

        protected override void UpgradeTo(Version targetApiVersion)
        {
            foreach (var user in Users)
            {
                user.MigrateTo(targetApiVersion);
            }
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(Version targetApiVersion)
        {
            foreach (var user in Users)
            {
                user.MigrateTo(targetApiVersion);
            }
            base.DowngradeTo(targetApiVersion);
        }
    }
}
