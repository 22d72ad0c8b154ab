/*
 * Server reply to leaving a channel: a success flag, a reason and the channel name, with the
 * strings in BinaryWriter's standard length-prefixed format.
 */
using System.IO;

namespace Shared.Model.Messages.Server
{
    public class ServerLeaveChannelResponse : MessageBase
    {
        public bool Success { get; set; }
        public string Reason { get; set; }
        public string ChannelName { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // A null Reason becomes "", but ChannelName has no fallback and must be set.
            writer.Write(Reason ?? "");
            writer.Write(ChannelName);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString();
            ChannelName = reader.ReadString();
            base.DeserializeInternal(reader);
        }
    }
}
