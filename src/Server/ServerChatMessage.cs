/*
 * Server-side chat message that writes the application id and send time as text, then the channel,
 * the content, the sender as a nested user entry, and a message id on newer versions. Reading
 * follows the same order and parses the text fields back into their types. Migration is forwarded
 * to the sender so its own versioned fields match the message.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerChatMessage : MessageBase
    {
        public Guid MessageId { get; set; }
        public Guid ApplicationId { get; set; }
        public DateTime SentAt { get; set; }
        public string ChannelName { get; set; }
        public string Content { get; set; }
        public UserInfo FromUser { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Rejects a null or empty channel or content. FromUser must also be set, since it is
            // serialized without any check.
            if (string.IsNullOrEmpty(ChannelName) || string.IsNullOrEmpty(Content))
            {
                throw new ArgumentException("Cannot send server chat message without valid channel id or payload.");
            }
            writer.Write(ApplicationId.ToString(), Encoding.UTF8);
            // "O" is the round-trip format; parsing with RoundtripKind below restores the same
            // value and DateTimeKind, so a UTC time comes back as UTC.
            writer.Write(SentAt.ToString("O", CultureInfo.InvariantCulture), Encoding.UTF8);
            writer.Write(ChannelName, Encoding.UTF8);
            writer.Write(Content, Encoding.UTF8);
            FromUser.Serialize(writer);
            // MessageId exists from 0.3 on, in every major version after 0.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 3)
            {
                writer.Write(MessageId);
            }
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            // Guid.Parse throws on text that is not a GUID, so a malformed stream fails at this
            // point.
            ApplicationId = Guid.Parse(reader.ReadString(Encoding.UTF8));
            SentAt = DateTime.Parse(reader.ReadString(Encoding.UTF8), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            ChannelName = reader.ReadString(Encoding.UTF8);
            Content = reader.ReadString(Encoding.UTF8);
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 3)
            {
                MessageId = reader.ReadGuid();
            }
            base.DeserializeInternal(reader);
        }

        protected override void UpgradeTo(Version targetApiVersion)
        {
            // Needs FromUser to be set, which Deserialize always does.
            FromUser.MigrateTo(targetApiVersion);
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(Version targetApiVersion)
        {
            FromUser.MigrateTo(targetApiVersion);
            base.DowngradeTo(targetApiVersion);
        }
    }
}
