/*
 * Server reply holding a channel name and a count-prefixed list of chat messages, each written as
 * a full nested message with its own version. Migration forwards the target version to every
 * listed message so their version-dependent fields stay in step with the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerChannelHistoryResponse : MessageBase
    {
        public string ChannelName { get; set; }
        public List<ServerChatMessage> ChatMessages { get; set; } = new List<ServerChatMessage>();

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName, Encoding.UTF8);
            // The count precedes the entries so the reader knows how many nested messages to read;
            // an empty list writes just the name and a 0.
            writer.Write(ChatMessages.Count);
            foreach (var message in ChatMessages)
            {
                message.Serialize(writer);
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            // Clearing first stops a reused instance from keeping messages from an earlier read.
            ChatMessages.Clear();
            var messageCount = reader.ReadInt32();
            for (var i = 0; i < messageCount; i++)
            {
                var message = new ServerChatMessage();
                message.Deserialize(reader);
                ChatMessages.Add(message);
            }
            base.DeserializeInternal(reader);
        }

        protected override void UpgradeTo(Version targetApiVersion)
        {
            // Each message keeps its own ApiVersion, so without this loop the messages would still
            // serialize under their old version.
            foreach (var message in ChatMessages)
            {
                message.MigrateTo(targetApiVersion);
            }
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(Version targetApiVersion)
        {
            foreach (var message in ChatMessages)
            {
                message.MigrateTo(targetApiVersion);
            }
            base.DowngradeTo(targetApiVersion);
        }
    }
}
