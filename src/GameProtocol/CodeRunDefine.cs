namespace GameProtocol
{
    /// <summary>
    /// Code runs that messages write through this enum; ToString() gives the CodeRun text.
    /// </summary>
    public enum CodeRunDefine
    {
        MPK2,
        MPK3,
        MSG0,
        MSG1,
        MSG2,
        MSG3,
        MSG4,
        MSG5,
        PAY0,
        PAY1,
        PAY2,
        PAY3,
        PAY4,
        PAY5,
        PAY6,
        PAY20,
        PNG0
    }
}
