/*
 * Client request for a channel's details: a channel name and, on newer protocol versions, a page
 * number. Both directions gate Page on the same version test.
 */
using System.IO;

namespace Shared.Model.Messages.Client
{
    public class ClientChannelInfoRequest : ClientMessageBase
    {
        public string ChannelName { get; set; }
        public int Page { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(ChannelName);
            // The test is true for 0.6 and later and for any major version above 0. For example,
            // 0.5 omits Page, while 0.6 and 1.0 include it; DeserializeInternal must use the
            // identical test or the stream falls out of step.
            if (ApiVersion.Major > 0 || ApiVersion.Minor > 5)
            {
                writer.Write(Page);
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString();
            if (ApiVersion.Major > 0 || ApiVersion.Minor > 5)
            {
                Page = reader.ReadInt32();
            }
            base.DeserializeInternal(reader);
        }
    }
}
