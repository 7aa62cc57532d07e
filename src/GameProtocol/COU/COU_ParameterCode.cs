/*
 * Byte keys 10 to 17 for card requests, such as telco, cash, items and gift card IDs.
 */
namespace GameProtocol.COU
{
    public enum COU_ParameterCode : byte
    {
        RequestId=10,
        UserCash=11,
        Cash=12,
        Telco=13,
        Items=14,
        MyCards=15,
        GiftCardID=16,
        ReceiveID=17
    }
}
