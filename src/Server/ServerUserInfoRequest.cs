/*
 * Server request with no fields of its own; serializing writes only what MessageBase writes.
 */
namespace Shared.Model.Messages.Server
{
    public class ServerUserInfoRequest : MessageBase
    {}
}
