namespace GameProtocol.PAY
{
    /// <summary>
    /// Keys of the PAY messages, written as RequestKeyPAY and ResponseKeyPAY. Codes start at 10
    /// like every other module; 0 to 5 are the shared keys.
    /// </summary>
    public enum PAY_ParameterCode : byte
    {
        Type = 10,
        SignedData = 11,
        Signature = 12,
        Telco = 13,
        CardNumber = 14,
        Seri = 15,
        Cash = 16,
        ProductId = 17,
        TransactionId = 18,
        ReceiptData = 19,
        Quantity = 20,
        PurchaseDate = 21,
        Msg = 22,
        VipPoint = 23,
        VipId = 24,
        Cates = 25,
        TelcoDetails = 26,
        CharingDetails = 27,
        KindOfCashout = 28,
        RateCashout = 29,
        KindOfCharging = 30,
        RateCharing = 31,
        KindOfExChangeGC = 32,
        RateExChangeGC = 33,
        Histories = 34,
        Products = 35,
        Sms = 36,
        SmsPackages = 37
    }
}
