/*
 * Checks each message's binary layout by writing it with Serialize and reading it into a fresh or
 * given instance through RoundTrip. RoundTrip also asserts that the reader used up exactly the
 * bytes that were written. Small builders make users, channels and chat or whisper messages with
 * new Guids. The facts cover nested channel and member lists, argument checks in Serialize, the
 * base64 MessageContainer path, MigrateTo to other versions, and reading twice into one instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Shared.Model;
using Shared.Model.Enums;
using Shared.Model.Messages;
using Shared.Model.Messages.Client;
using Shared.Model.Messages.Server;
using Xunit;

namespace Shared.Tests
{
    /// <summary>
    /// Writes messages with Serialize, reads them back into new instances and checks their fields,
    /// at the current version and after MigrateTo.
    /// </summary>
    public class MessageTests
    {
        /// <summary>
        /// Writing and reading share one MemoryStream, so the position check after the read
        /// compares against exactly what Serialize produced.
        /// </summary>
        private static T RoundTrip<T>(T message, T target = null)
            where T : MessageBase, new()
        {
            var stream = new MemoryStream();
            message.Serialize(new BinaryWriter(stream));
            // Without rewinding, the reader would start at the end of the stream and find nothing
            // to read.
            stream.Position = 0;
            // Passing an existing target lets a test read into an instance that already holds
            // data, as the read-twice fact does.
            target = target ?? new T();
            target.Deserialize(new BinaryReader(stream));
            // A reader that stops short or runs over has a layout that differs from the writer's.
            Assert.Equal(stream.Length, stream.Position);
            return target;
        }

        /// <summary>
        /// DisplayId is derived from the name, so "x" becomes "x#1", and the role defaults to User.
        /// </summary>
        private static UserInfo User(string name, UserType type = UserType.User)
        {
            return new UserInfo { Id = Guid.NewGuid(), Name = name, DisplayId = name + "#1", UserType = type };
        }

        private static ChannelInfo Channel(string name, params UserInfo[] members)
        {
            // Both flags are set to true, so a false read back can only come from the layout, as
            // the migration fact checks.
            return new ChannelInfo { Id = Guid.NewGuid(), Name = name, IsMember = true, IsSilenced = true, Members = new List<UserInfo>(members) };
        }

        private static ServerChatMessage Chat()
        {
            // A fixed UTC instant in place of the clock lets SentAt be compared exactly after
            // reading.
            return new ServerChatMessage
            {
                MessageId = Guid.NewGuid(),
                ApplicationId = Guid.NewGuid(),
                SentAt = new DateTime(2026, 12, 13, 20, 0, 0, DateTimeKind.Utc),
                ChannelName = "general",
                Content = "hello",
                FromUser = User("ann")
            };
        }

        private static ServerWhisperMessage Whisper()
        {
            return new ServerWhisperMessage
            {
                MessageId = Guid.NewGuid(),
                SentAt = new DateTime(2026, 12, 13, 20, 0, 0, DateTimeKind.Utc),
                ToUser = User("bob"),
                FromUser = User("ann"),
                Content = "psst"
            };
        }

        [Fact]
        public void WelcomeReadsBackWithItsChannelsAndMembers()
        {
            var welcome = new ServerWelcome { DisplayId = "ann#1" };
            // The non-ASCII channel and member names check that strings come back unchanged
            // through the byte layout.
            welcome.AvailableChannels.Add(Channel("général 日本", User("zoë", UserType.Admin), User("bob")));

            var read = RoundTrip(welcome);

            Assert.Equal(new Version(0, 7), read.ApiVersion);
            Assert.Equal("ann#1", read.DisplayId);
            var channel = Assert.Single(read.AvailableChannels);
            Assert.Equal(welcome.AvailableChannels[0].Id, channel.Id);
            Assert.Equal("général 日本", channel.Name);
            Assert.True(channel.IsMember);
            Assert.True(channel.IsSilenced);
            Assert.Equal(2, channel.Members.Count);
            Assert.Equal(welcome.AvailableChannels[0].Members[0].Id, channel.Members[0].Id);
            Assert.Equal("zoë", channel.Members[0].Name);
            Assert.Equal("zoë#1", channel.Members[0].DisplayId);
            Assert.Equal(UserType.Admin, channel.Members[0].UserType);
            Assert.Equal("bob", channel.Members[1].Name);
        }

        /// <summary>
        /// Each case breaks one rule that Serialize is expected to enforce: an empty channel name,
        /// empty content, content of 1025 characters, or a null username.
        /// </summary>
        public static IEnumerable<object[]> Unwritable()
        {
            yield return new object[] { new ClientChatMessage { ChannelName = "", Content = "hi" } };
            yield return new object[] { new ClientChatMessage { ChannelName = "general", Content = "" } };
            yield return new object[] { new ClientChatMessage { ChannelName = "general", Content = new string('a', 1025) } };
            yield return new object[] { new ServerUserInfoResponse { Username = null, UserDisplayId = "ann#1" } };
        }

        [Theory]
        [MemberData(nameof(Unwritable))]
        public void SerializeRejectsMissingOrOversizedFields(MessageBase message)
        {
            // ThrowsAny also accepts subclasses such as ArgumentNullException, so each case may
            // throw its own kind.
            Assert.ThrowsAny<ArgumentException>(() => message.Serialize(new BinaryWriter(new MemoryStream())));
        }

        [Fact]
        public void ContainerCarriesTheMessageAsBase64()
        {
            var chat = Chat();
            var payload = new MessageContainer(chat).Payload;
            // FromBase64String throws on invalid base64, so this line alone asserts the payload's
            // format.
            Convert.FromBase64String(payload);

            var container = new MessageContainer { Payload = payload };
            var read = container.GetAs<ServerChatMessage>();

            Assert.Equal(chat.MessageId, read.MessageId);
            Assert.Equal(chat.SentAt, read.SentAt);
            Assert.Equal("hello", read.Content);
            Assert.Equal("ann", read.FromUser.Name);
            // Asking for a type other than the one that was stored must give null rather than
            // throw.
            Assert.Null(container.GetAs<ServerAck>());
        }

        [Fact]
        public void MigrateToOlderVersionDropsNewerFieldsOfNestedRecords()
        {
            var response = new ServerJoinChannelResponse
            {
                Success = true,
                Reason = "ok",
                IsSilenced = true,
                ChannelInfo = Channel("general", User("ann", UserType.Moderator))
            };

            // The migration must reach the nested records. The member's ApiVersion becomes 0.5,
            // and both IsSilenced flags and the Moderator role read back at their defaults.
            response.MigrateTo(new Version(0, 5));
            var read = RoundTrip(response);

            Assert.Equal(new Version(0, 5), read.ChannelInfo.Members[0].ApiVersion);
            Assert.True(read.Success);
            Assert.Equal("ok", read.Reason);
            Assert.False(read.IsSilenced);
            Assert.Equal("general", read.ChannelInfo.Name);
            Assert.False(read.ChannelInfo.IsSilenced);
            Assert.Equal("ann", read.ChannelInfo.Members[0].Name);
            Assert.Equal(UserType.User, read.ChannelInfo.Members[0].UserType);
        }

        [Fact]
        public void LegacyLayoutsReadBackIntact()
        {
            var chat = new ClientChatMessage { ChannelName = "general", Content = "hi" };
            // Each message below is migrated to an older version before RoundTrip, so the read
            // uses that version's layout.
            chat.MigrateTo(new Version(0, 3));
            Assert.Equal("hi", RoundTrip(chat).Content);

            var whisper = Whisper();
            whisper.MigrateTo(new Version(0, 4));
            var readWhisper = RoundTrip(whisper);
            Assert.Equal("psst", readWhisper.Content);
            Assert.Equal(whisper.SentAt, readWhisper.SentAt);
            Assert.Equal("bob", readWhisper.ToUser.Name);

            var request = new ClientChannelInfoRequest { ChannelName = "general", Page = 3 };
            request.MigrateTo(new Version(0, 5));
            var readRequest = RoundTrip(request);
            Assert.Equal("general", readRequest.ChannelName);
            // Page was set to 3 but reads back as 0, because the 0.5 layout is expected not to
            // carry it.
            Assert.Equal(0, readRequest.Page);
        }

        [Fact]
        public void MessagesAtVersionOneKeepTheirMessageId()
        {
            var chat = Chat();
            // At version 1.0, both message kinds must still carry MessageId through the round
            // trip.
            chat.MigrateTo(new Version(1, 0));
            Assert.Equal(chat.MessageId, RoundTrip(chat).MessageId);

            var whisper = Whisper();
            whisper.MigrateTo(new Version(1, 0));
            Assert.Equal(whisper.MessageId, RoundTrip(whisper).MessageId);
        }

        [Fact]
        public void WelcomeReadTwiceIntoOneInstanceHoldsItsChannelsOnce()
        {
            var welcome = new ServerWelcome { DisplayId = "ann#1" };
            welcome.AvailableChannels.Add(Channel("general"));

            var read = RoundTrip(welcome);
            // Reading the same bytes a second time into the already filled instance must replace
            // its channel list, not append to it.
            RoundTrip(welcome, read);

            Assert.Single(read.AvailableChannels);
        }
    }
}
