/*
 * Private message between two users: the send time as round-trip text, the recipient and sender as
 * nested user entries, the content, and version-dependent extras before and after. Reading mirrors
 * this order and rebuilds both users, and migration forwards the version to both.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Shared.Extensions;

namespace Shared.Model.Messages.Server
{
    public class ServerWhisperMessage : MessageBase
    {
        public Guid MessageId { get; set; }
        public DateTime SentAt { get; set; }
        public UserInfo ToUser { get; set; }
        public UserInfo FromUser { get; set; }
        public string Content { get; set; }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // Below 0.5, a placeholder empty-GUID string leads the message and the reader discards
            // it. Traced through both tests: 0.4 writes the placeholder and no MessageId, 0.5
            // writes neither, and 0.6 writes only MessageId.
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 5)
            {
                writer.Write(Guid.Empty.ToString());
            }
            // The time is parsed back with RoundtripKind, so its DateTimeKind survives the round
            // trip.
            writer.Write(SentAt.ToString("O", CultureInfo.InvariantCulture), Encoding.UTF8);
            // ToUser and FromUser must both be set, since they are serialized without any check.
            ToUser.Serialize(writer);
            FromUser.Serialize(writer);
            writer.Write(Content, Encoding.UTF8);
            // MessageId exists from 0.6 on, in every major version after 0.
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(MessageId);
            }
            
            base.SerializeInternal(writer);
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            if (ApiVersion.Major == 0 && ApiVersion.Minor < 5)
            {
                reader.ReadString();
            }
            SentAt = DateTime.Parse(reader.ReadString(Encoding.UTF8), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            ToUser = new UserInfo();
            ToUser.Deserialize(reader);
            FromUser = new UserInfo();
            FromUser.Deserialize(reader);
            Content = reader.ReadString(Encoding.UTF8);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                MessageId = reader.ReadGuid();
            }

            base.DeserializeInternal(reader);
        }

        protected override void UpgradeTo(Version targetApiVersion)
        {
            // Needs both users to be set, which Deserialize always does.
            ToUser.MigrateTo(targetApiVersion);
            FromUser.MigrateTo(targetApiVersion);
            base.UpgradeTo(targetApiVersion);
        }

        protected override void DowngradeTo(Version targetApiVersion)
        {
            ToUser.MigrateTo(targetApiVersion);
            FromUser.MigrateTo(targetApiVersion);
            base.DowngradeTo(targetApiVersion);
        }
    }
}
