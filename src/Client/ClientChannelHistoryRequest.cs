/*
 * Carries one channel name as a client request, writing it ahead of the base class data and
 * reading it back in that same order.
 */
using System.IO;

namespace Shared.Model.Messages.Client
{
    public class ClientChannelHistoryRequest : ClientMessageBase
    {
        public string ChannelName { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName);
            base.SerializeInternal(writer);
        }
    }
}
