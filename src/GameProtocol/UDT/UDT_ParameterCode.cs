/*
 * Byte keys 10 to 27 for version, platform, device and language details, and config values such as
 * URLs, hotline, distributor data and feature flags.
 */
namespace GameProtocol.UDT
{
    public enum UDT_ParameterCode : byte
    {
        Version = 10,
        Platform = 11,
        DeviceID = 12,
        BundleUrl = 13,
        Language = 14,
        IsExChange=15,
        WelvaToUrl = 16,
        WelvaToImage = 17,
        Hotline = 18,
        PolicyUrl =19,
        FanpageUrl=20,
        IsDistributor=21,
        Dbtor =22,
        Adrress=23,
        Languages=24,
        GooglePurchase = 25,
        IsHisExChange=26,
        IsEpicCard = 27
    }
}
