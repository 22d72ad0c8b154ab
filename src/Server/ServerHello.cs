/*
 * Server greeting that carries one string, PublicKeyXml, written and read in BinaryWriter's
 * standard length-prefixed string format.
 */
using System.IO;
using System.Security.Cryptography;

namespace Shared.Model.Messages.Server
{
    public class ServerHello : MessageBase
    {
        public string PublicKeyXml { get; set; }

        protected override void DeserializeInternal(BinaryReader reader)
        {
            PublicKeyXml = reader.ReadString();
            base.DeserializeInternal(reader);
        }

        protected override void SerializeInternal(BinaryWriter writer)
        {
            // A null PublicKeyXml makes this standard string write throw ArgumentNullException.
            writer.Write(PublicKeyXml);
            base.SerializeInternal(writer);
        }
    }
}
