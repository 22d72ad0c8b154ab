/*
 * Server notice carrying only a channel name, as UTF-8 text before the base data.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerUserKickInfoMessage : MessageBase
    {
        public string ChannelName { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null ChannelName is sent as an empty string, so the reader never sees null here.
            writer.Write(ChannelName ?? string.Empty, Encoding.UTF8);
            base.SerializeInternal(writer);
        }
    }
}
