/*
 * Builds one server chat message, wraps it in a MessageContainer and prints the container's
 * Payload text. It then reads the message back from a new container that holds only that payload
 * and prints it. Finally it calls MigrateTo with version 0.5 and prints the result of a second
 * wrap and read.
 */
using System;
using Shared.Model;
using Shared.Model.Messages;
using Shared.Model.Messages.Server;

namespace Shared.Example
{
    /// <summary>
    /// Sends a chat message through a MessageContainer and reads it back, at the current version
    /// and at 0.5.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var message = new ServerChatMessage
            {
                MessageId = Guid.NewGuid(),
                ApplicationId = Guid.NewGuid(),
                SentAt = DateTime.UtcNow,
                ChannelName = "general",
                Content = "Hello, world",
                FromUser = new UserInfo { Name = "ann", DisplayId = "ann#0001" }
            };

            var payload = new MessageContainer(message).Payload;
            Console.WriteLine($"Payload: {payload}");
            Print(new MessageContainer { Payload = payload }.GetAs<ServerChatMessage>());

            // The second wrap starts from this same object after MigrateTo. Its printed line
            // therefore shows the ApiVersion that the 0.5 read ends with.
            message.MigrateTo(new Version(0, 5));
            Print(new MessageContainer(message).GetAs<ServerChatMessage>());
        }

        private static void Print(ServerChatMessage message)
        {
            Console.WriteLine($"{message.ApiVersion} [{message.ChannelName}] {message.FromUser.Name} ({message.FromUser.DisplayId}) at {message.SentAt:O}: {message.Content}");
        }
    }
}
