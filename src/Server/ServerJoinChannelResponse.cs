/*
 * Server reply to a join request with a success flag, a reason, the channel as a nested entry and,
 * from 0.6, whether the user is silenced there. Migration forwards the version to the channel when
 * one is set.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerJoinChannelResponse : MessageBase
    {
        public bool Success { get; set; }
        public string Reason { get; set; }
        public ChannelInfo ChannelInfo { get; set; }
        public bool IsSilenced { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Reason ?? "", Encoding.UTF8);
            // ChannelInfo is written even on failure, so it must be set for every response; the
            // reader always creates one.
            ChannelInfo.Serialize(writer);
            // Version 0.5 omits IsSilenced, which leaves it false on a new instance; 0.6 and 1.x
            // carry it.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(IsSilenced);
            }
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8);
            ChannelInfo = new ChannelInfo();
            ChannelInfo.Deserialize(reader);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                IsSilenced = reader.ReadBoolean();
            }
        }

        protected override void UpgradeTo(System.Version targetApiVersion)
        {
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
