/*
 * Byte keys 10 to 14 for a message, its type, chats, and a user's ID and name.
 */
namespace GameProtocol.MSG
{
    public enum MSG_ParameterCode : byte
    {
        Message = 10,
        Type = 11,
        Chats = 12,
        UserId = 13,
        UserName = 14

    }
}
