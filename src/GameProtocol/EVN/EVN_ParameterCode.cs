/*
 * A single byte key, Events, valued 10.
 */
namespace GameProtocol.EVN
{
    public enum EVN_ParameterCode : byte
    {
        Events=10
    }
}
