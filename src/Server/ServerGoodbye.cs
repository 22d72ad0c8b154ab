/*
 * Server message announcing a disconnect, with a reconnect flag and a reason, using BinaryWriter's
 * standard length-prefixed strings.
 */
using System.IO;

namespace Shared.Model.Messages.Server
{
    public class ServerGoodbye : MessageBase
    {
        public bool AllowAutoReconnect { get; set; }
        public string Reason { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            AllowAutoReconnect = reader.ReadBoolean();
            Reason = reader.ReadString();
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(AllowAutoReconnect);
            // Reason must be set before serializing; unlike the response messages, there is no
            // empty-string fallback here.
            writer.Write(Reason);
            base.SerializeInternal(writer);
        }
    }
}
