/*
 * Byte keys 10 to 12 for the Type, Announce and Cate fields of a payload.
 */
namespace GameProtocol.ANN
{
    public enum ANN_ParameterCode : byte
    {
        Type=10,
        Announce=11,
        Cate=12
    }
}
