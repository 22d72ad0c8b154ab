/*
 * Server welcome listing the available channels as a count-prefixed run of nested channel entries,
 * followed by a display id. Migration forwards the target version to every channel, so that their
 * version-gated fields, such as IsSilenced, follow the welcome's version.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerWelcome : MessageBase
    {
        public List<ChannelInfo> AvailableChannels { get; set; } = new List<ChannelInfo>();
        public string DisplayId { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Clearing first means reusing an instance never appends duplicate channels.
            AvailableChannels.Clear();
            // The layout is count, that many channel entries, then DisplayId. A count of 0 reads
            // no channels and goes straight to DisplayId.
            var count = reader.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                var channel = new ChannelInfo();
                channel.Deserialize(reader);
                AvailableChannels.Add(channel);
            }
            DisplayId = reader.ReadString(Encoding.UTF8);
            
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(AvailableChannels.Count);
            // Each channel writes its own version before its fields, so each new ChannelInfo on
            // the reading side picks that version up from the stream.
            AvailableChannels.ForEach(channel => channel.Serialize(writer));
            writer.Write(DisplayId, Encoding.UTF8);
            
            base.SerializeInternal(writer);
        }

        protected override void UpgradeTo(System.Version targetApiVersion)
        {
            AvailableChannels.ForEach(m => m.MigrateTo(targetApiVersion));
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(System.Version targetApiVersion)
        {
            AvailableChannels.ForEach(m => m.MigrateTo(targetApiVersion));
            base.DowngradeTo(targetApiVersion);
        }
    }
}
