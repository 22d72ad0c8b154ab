/*
 * Server reply to channel creation: a success flag, a reason and, only on success, the created
 * channel as a nested entry. Migration forwards the version to that channel when one is present.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerGenerateChannelResponse : MessageBase
    {
        public bool Success { get; set; }
        public string Reason { get; set; }
        public ChannelInfo ChannelInfo { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Reason ?? "", Encoding.UTF8);
            // On success, ChannelInfo must be set. On failure it is neither written nor read, so
            // the reader's ChannelInfo stays as it was, which is null on a new instance.
            if (Success)
            {
                ChannelInfo.Serialize(writer);
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8);
            if (Success)
            {
                ChannelInfo = new ChannelInfo();
                ChannelInfo.Deserialize(reader);
            }
            base.DeserializeInternal(reader);
        }

        protected override void UpgradeTo(System.Version targetApiVersion)
        {
            // The null-conditional call is needed because failed responses carry no channel.
            ChannelInfo?.MigrateTo(targetApiVersion);
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(System.Version targetApiVersion)
        {
            ChannelInfo?.MigrateTo(targetApiVersion);
            base.DowngradeTo(targetApiVersion);
        }
    }
}
