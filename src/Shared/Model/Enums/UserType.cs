namespace Shared.Model.Enums
{
    /// <summary>
    /// A user's role, sent by name inside UserInfo from version 0.6 on.
    /// </summary>
    public enum UserType
    {
        User,
        Moderator,
        Admin
    }
}
