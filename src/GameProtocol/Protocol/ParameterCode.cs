/*
 * Header keys 0 to 5 that sit below the module codes, which start at 10 or at 15.
 */
namespace GameProtocol.Protocol
{
    public enum ParameterCode : byte
    {
        Flag = 0,
        Opcode = 1,

        SenderId = 2,
        ErrorCode = 3,
        ErrorMsg = 4,
        CodeRun = 5,
      
    }
}
