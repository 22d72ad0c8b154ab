/*
 * Server reply reporting whether a channel deletion succeeded and why, as a flag followed by a
 * UTF-8 reason.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerDeleteChannelResponse : MessageBase
    {
        public bool Success { get; set; }
        public string Reason { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // A null Reason goes out as an empty string, so the reader gets "" rather than null.
            writer.Write(Reason ?? "", Encoding.UTF8);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8);
            base.DeserializeInternal(reader);
        }
    }
}
