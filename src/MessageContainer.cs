/*
 * Wraps a message as a Base64 string of the bytes produced by Helpers.Serializer, and decodes it
 * back into a message on request.
 */
using System;
using Shared.Helpers;

namespace Shared.Model.Messages
{
    [Serializable]
    public class MessageContainer
    {
        public string Payload { get; set; }

        public MessageContainer()
        {
        }

        public MessageContainer(MessageBase message)
        {
            Payload = Convert.ToBase64String(Helpers.Serializer.Serialize(message));
        }

        public T GetAs<T>()
            where T : MessageBase
        {
            // The as cast returns null, rather than throwing, when the decoded message is not a T.
            return Helpers.Serializer.Deserialize(Convert.FromBase64String(Payload)) as T;
        }
    }
}
