using System;
using System.IO;
using System.Text;
using Shared.Extensions;
using Shared.Model.Messages;

namespace Shared.Helpers
{
    /// <summary>
    /// Turns a message into bytes and back: the message's type name, then its own Serialize output.
    /// </summary>
    public static class Serializer
    {
        public static byte[] Serialize(MessageBase message)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(message.GetType().FullName, Encoding.UTF8);
                message.Serialize(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Creates the message type named in the bytes, from this library, and fills it.
        /// </summary>
        public static MessageBase Deserialize(byte[] data)
        {
            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                var type = typeof(MessageBase).Assembly.GetType(reader.ReadString(Encoding.UTF8), true);
                var message = (MessageBase) Activator.CreateInstance(type);
                message.Deserialize(reader);
                return message;
            }
        }
    }
}
