/*
 * Server reply to a username change with a success flag and reason, plus the new username and
 * display id from version 0.6 on.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerSetUsernameResponse : MessageBase
    {
        public bool Success { get; set; }
        public string Reason { get; set; }
        public string Username { get; set; }
        public string DisplayId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            writer.Write(Reason ?? "", Encoding.UTF8);
            // Below 0.6, for example at 0.5, the two names are neither written nor read, so a
            // fresh reader leaves them null. From 0.6, null values are written as "".
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(Username ?? "", Encoding.UTF8);
                writer.Write(DisplayId ?? "", Encoding.UTF8);
            }
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                Username = reader.ReadString(Encoding.UTF8);
                DisplayId = reader.ReadString(Encoding.UTF8);
            }
        }
    }
}
