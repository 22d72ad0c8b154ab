using System;
using System.IO;
using System.Text;

namespace Shared.Extensions
{
    /// <summary>
    /// Reads and writes the wire types that BinaryWriter and BinaryReader lack: strings in a given
    /// encoding, Guids and the version header.
    /// </summary>
    public static class BinaryExtensions
    {
        /// <summary>
        /// Writes the string's byte count, then its bytes in the given encoding; a null string
        /// throws.
        /// </summary>
        public static void Write(this BinaryWriter writer, string value, Encoding encoding)
        {
            var bytes = encoding.GetBytes(value);
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        public static string ReadString(this BinaryReader reader, Encoding encoding)
        {
            return encoding.GetString(reader.ReadBytes(reader.ReadInt32()));
        }

        public static void Write(this BinaryWriter writer, Guid value)
        {
            writer.Write(value.ToByteArray());
        }

        public static Guid ReadGuid(this BinaryReader reader)
        {
            return new Guid(reader.ReadBytes(16));
        }

        /// <summary>
        /// Writes the version as text, so that every component it has comes back as it was.
        /// </summary>
        public static void Write(this BinaryWriter writer, Version value)
        {
            writer.Write(value.ToString(), Encoding.UTF8);
        }

        public static Version ReadVersion(this BinaryReader reader)
        {
            return Version.Parse(reader.ReadString(Encoding.UTF8));
        }
    }
}
