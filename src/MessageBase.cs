/*
 * Base type for the messages: Serialize runs Validate, writes ApiVersion and then the subclass
 * fields, and Deserialize reads the version first so the subclass can branch on it. Nested channel
 * and user entries are MessageBase instances too, each writing and reading its own version.
 * MigrateTo therefore pushes a target version down to those children through the UpgradeTo and
 * DowngradeTo hooks, which subclasses override.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Shared.Extensions;
using Shared.Helpers;

namespace Shared.Model.Messages
{
    [Serializable]
    public class MessageBase
    {
        [IgnoreDataMember]
        public Version ApiVersion { get; protected set; }

        protected MessageBase(Version apiVersion)
        {
            ApiVersion = apiVersion;
        }

        /// <summary>
        /// New instances default to version 0.7, so every version test in the subclasses takes its
        /// newest branch until Deserialize or MigrateTo changes ApiVersion.
        /// </summary>
        public MessageBase() : this(new Version(0, 7))
        {
        }
        
        /// <summary>
        /// Serializes this instance to a writer
        /// Order needs to be same as Deserialize
        /// </summary>
        /// <param name="writer">Writer to write sequentially</param>
        public void Serialize(BinaryWriter writer)
        {
            Validate();
            writer.Write(ApiVersion);
            SerializeInternal(writer);
        }

        /// <summary>
        /// Deserializes the message from a reader
        /// Same order as Serialize
        /// </summary>
        /// <param name="reader">Reader that contains buffer</param>
        public void Deserialize(BinaryReader reader)
        {
            // This read must come before DeserializeInternal, because subclasses use ApiVersion to
            // decide which fields to read.
            ApiVersion = reader.ReadVersion();
            DeserializeInternal(reader);
        }

        protected virtual void SerializeInternal(BinaryWriter writer)
        {
        }

        protected virtual void DeserializeInternal(BinaryReader reader)
        {
        }

        public void MigrateTo(Version targetVersion)
        {
            try
            {
                // At most one hook runs. ApiVersion is set to the target only after that hook
                // returns, so a throwing hook leaves the old version in place; the error is logged
                // and then rethrown.
                if (ApiVersion > targetVersion)
                {
                    DowngradeTo(targetVersion);
                }
                if (ApiVersion < targetVersion)
                {
                    UpgradeTo(targetVersion);
                }
                ApiVersion = targetVersion;
            }
            catch (Exception e)
            {
                Console.WriteLine($"MigrateTo failed in {this.GetType().Name}: {e.Message}");
                throw;
            }
        }

        protected virtual void UpgradeTo(Version targetApiVersion)
        {
        }

        protected virtual void DowngradeTo(Version targetApiVersion)
        {
        }

        public virtual void Validate()
        {
        }
    }
}
