/*
 * Channel description used inside several server messages: the id as GUID text, the name, default
 * and membership flags, a count-prefixed member list and, from 0.6, a silenced flag. Each member
 * is a nested user entry with its own version, and migration forwards the target version to every
 * member.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Shared.Extensions;
using Shared.Model.Messages;

namespace Shared.Model
{
    public class ChannelInfo : MessageBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsMember { get; set; }
        public List<UserInfo> Members { get; set; } = new List<UserInfo>();
        public bool IsSilenced { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // The id travels as its string form and is read back with Guid.Parse, unlike UserInfo,
            // which writes its Guid directly.
            writer.Write(Id.ToString(), Encoding.UTF8);
            // Name has no null fallback and must be set.
            writer.Write(Name, Encoding.UTF8);
            writer.Write(IsDefault);
            writer.Write(IsMember);
            writer.Write(Members.Count);
            foreach (var member in Members)
            {
                member.Serialize(writer);
            }
            // Version 0.5 stops after the members, which leaves IsSilenced false on a new
            // instance; 0.6 and 1.x add the flag.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(IsSilenced);
            }
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Id = Guid.Parse(reader.ReadString(Encoding.UTF8));
            Name = reader.ReadString(Encoding.UTF8);
            IsDefault = reader.ReadBoolean();
            IsMember = reader.ReadBoolean();
            // Cleared so a reused instance does not keep members from an earlier read.
            Members.Clear();
            var membersLen = reader.ReadInt32();
            for (var i = 0; i < membersLen; i++)
            {
                var member = new UserInfo();
                member.Deserialize(reader);
                Members.Add(member);
            }
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                IsSilenced = reader.ReadBoolean();
            }
        }

        protected override void UpgradeTo(Version targetApiVersion)
        {
            Members.ForEach(m => m.MigrateTo(targetApiVersion));
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(Version targetApiVersion)
        {
            Members.ForEach(m => m.MigrateTo(targetApiVersion));
            base.DowngradeTo(targetApiVersion);
        }
    }
}
