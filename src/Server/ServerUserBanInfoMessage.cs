/*
 * Server notice carrying a channel name and a banned flag, written and read in that order as UTF-8
 * text and then a boolean.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerUserBanInfoMessage : MessageBase
    {
        public string ChannelName { get; set; }
        public bool IsBanned { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            IsBanned = reader.ReadBoolean();
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null ChannelName is sent as an empty string, which the reader receives as "".
            writer.Write(ChannelName ?? string.Empty, Encoding.UTF8);
            writer.Write(IsBanned);
            base.SerializeInternal(writer);
        }
    }
}
