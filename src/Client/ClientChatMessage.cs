/*
 * Client chat message that checks its channel and text before writing them as UTF-8. On old
 * protocol versions it also pads the stream with an unused GUID slot, which the reader skips.
 */
using System;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Client
{
    public class ClientChatMessage : ClientMessageBase
    {
        public string ChannelName { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// The limit is measured with string Length, which counts UTF-16 characters, not encoded
        /// UTF-8 bytes.
        /// </summary>
        private int _messageMaxLength = 1024;

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // By the time these checks throw, MessageBase.Serialize has already run Validate and
            // written the version to the writer.
            if (string.IsNullOrEmpty(ChannelName) || string.IsNullOrEmpty(Content))
            {
                throw new ArgumentException("Cannot send client chat message without valid channel name or payload.");
            }

            if (Content.Length > _messageMaxLength)
            {
                throw new ArgumentException("Cannot send client chat message with payload larger than 1024 characters");
            }

            writer.Write(ChannelName, Encoding.UTF8);
            writer.Write(Content, Encoding.UTF8);
            // Versions below 0.4, such as 0.3, carry an empty GUID here; 0.4 and later do not.
            // DeserializeInternal reads and discards it under the same test.
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 4)
            {
                writer.Write(Guid.Empty);
            }

            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            ChannelName = reader.ReadString(Encoding.UTF8);
            Content = reader.ReadString(Encoding.UTF8);
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 4)
            {
                reader.ReadGuid();
            }

            base.DeserializeInternal(reader);
        }
    }
}
