/*
 * Server notice carrying a channel name and a silenced flag, written as UTF-8 text and then a
 * boolean, and read back in that order.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerUserSilenceInfoMessage : MessageBase
    {
        public string ChannelName { get; set; }
        public bool IsSilenced { get; set; }
        
        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            IsSilenced = reader.ReadBoolean();
            base.DeserializeInternal(reader);
        }
        
        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Unlike the ban and kick notices, a null ChannelName has no empty-string fallback
            // here.
            writer.Write(ChannelName, Encoding.UTF8);
            writer.Write(IsSilenced);
            base.SerializeInternal(writer);
        }
    }
}
