namespace GameProtocol
{
    /// <summary>
    /// Error codes a response carries in ErrorCode; Ok is the same 0 as ReturnCode.OK.
    /// </summary>
    public enum ErrorCode
    {
        Ok = 0
    }

    /// <summary>
    /// Error codes shared by every module, typed like ResponseBase.ErrorCode.
    /// </summary>
    public static class ERROR_COMMON
    {
        public const short SUCCESS = 0;
    }
}
