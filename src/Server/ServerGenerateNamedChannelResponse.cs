/*
 * Same fields, wire layout and migration as ServerGenerateChannelResponse, under its own type.
 */
namespace Shared.Model.Messages.Server
{
    public class ServerGenerateNamedChannelResponse : ServerGenerateChannelResponse
    {
    }
}
