/*
 * Offer to join a channel, carrying the offering user and the channel as nested entries, written
 * before the base class's own serialization.
 */
using System.IO;
using Shared.Extensions;
using Shared.Model.Messages.Client;

namespace Shared.Model.Messages.Server
{
    public class ServerJoinChannelOffer : ClientMessageBase
    {
        public UserInfo FromUser { get; set; }
        public ChannelInfo ChannelInfo { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // FromUser and ChannelInfo must both be set; the reader always rebuilds both, in this
            // order.
            FromUser.Serialize(writer);
            ChannelInfo.Serialize(writer);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            ChannelInfo = new ChannelInfo();
            ChannelInfo.Deserialize(reader);
            base.DeserializeInternal(reader);
        }
    }
}
