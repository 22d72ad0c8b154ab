/*
 * User description nested in many messages: the id, name and display id and, from 0.6, the user
 * type sent as its enum name.
 */
using System;
using System.IO;
using System.Text;
using Shared.Extensions;
using Shared.Model.Enums;

namespace Shared.Model
{
    public class UserInfo : Messages.MessageBase
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayId { get; set; }
        public UserType UserType { get; set; }
        
        protected override void SerializeInternal(BinaryWriter writer)
        {
            writer.Write(Id);
            // Null names are sent as the literal "UNKNOWN", so a reader cannot tell a missing name
            // from one actually set to that text.
            writer.Write(Name ?? "UNKNOWN", Encoding.UTF8);
            writer.Write(DisplayId ?? "UNKNOWN", Encoding.UTF8);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                writer.Write(UserType.ToString(), Encoding.UTF8);
            }
        }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            Id = reader.ReadGuid();
            Name = reader.ReadString(Encoding.UTF8);
            DisplayId = reader.ReadString(Encoding.UTF8);
            if (ApiVersion.Major > 0 || ApiVersion.Minor >= 6)
            {
                // Enum.Parse is case-sensitive here and throws on a name the local UserType lacks.
                // Below 0.6, UserType keeps its default value.
                UserType = (UserType) Enum.Parse(typeof(UserType), reader.ReadString(Encoding.UTF8));
            }
        }
    }
}
