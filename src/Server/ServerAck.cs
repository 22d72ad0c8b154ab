/*
 * Server acknowledgement carrying one message id as a GUID, written before the base data and read
 * back in the same order.
 */
using System;
using System.IO;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerAck : MessageBase
    {
        public Guid MessageId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(MessageId);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            MessageId = reader.ReadGuid();
            base.DeserializeInternal(reader);
        }
    }
}
