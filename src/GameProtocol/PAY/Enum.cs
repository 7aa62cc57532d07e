/*
 * Payment type codes. default(PAY_Charging) is 0, which matches no member, while
 * default(PAY_Catetype) is Local.
 */
namespace GameProtocol.PAY
{
    public enum PAY_Charging
    {
        FREE = -1,
        CARD = 1,
        Google = 2,
        Appstore = 3,
        Web=4
    }

   
    public enum PAY_Catetype
    {
        Local=0,
        Google = 2,
        Appstore = 3,
        WEBCASH =4,
    }
}
