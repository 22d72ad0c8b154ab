/*
 * Server reply describing a user: a success flag, then reason, username and display id, each
 * written as a UTF-8 string in that order.
 */
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerUserInfoResponse : MessageBase
    {
        /// <summary>
        /// Defaults to true, so a response built without setting Success reports success.
        /// </summary>
        public bool Success { get; set; } = true;
        public string Reason { get; set; }
        public string Username { get; set; }
        public string UserDisplayId { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Success);
            // Only Reason has an empty-string fallback; Username and UserDisplayId are written as
            // given.
            writer.Write(Reason ?? "", Encoding.UTF8);
            writer.Write(Username, Encoding.UTF8);
            writer.Write(UserDisplayId, Encoding.UTF8);
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Success = reader.ReadBoolean();
            Reason = reader.ReadString(Encoding.UTF8);
            Username = reader.ReadString(Encoding.UTF8);
            UserDisplayId = reader.ReadString(Encoding.UTF8);
            base.DeserializeInternal(reader);
        }
    }
}
