/*
 * Byte keys for account data such as credentials, cash, VIP details, profile fields and friend
 * counts. Each member casts to a byte key of the Dictionary<byte, object> data that HandleResponse
 * and IPushHandler receive. Values run 10 to 58 with no gaps, above the 0 to 5 header keys of
 * ParameterCode.
 */
namespace GameProtocol.ACC
{
    public enum ACC_ParameterCode : byte
    {
        Username = 10,
        Password = 11,
        UserId = 12,
        Session = 13,
        Token = 14,
        CashSafe = 15,
        Cash = 16,
        Captcha = 17,
        Nickname = 18,
        VipId = 19,
        GameId = 20,
        Avatar = 21,
        PhoneNumber=22,
        VipDetails = 23,
        OTP = 24,
        GiveCash = 25,
        VipPoint = 26,
        Message = 27,
        GiftCode = 28,
        OldPassword = 29,
        Distributors = 30,
        Histories = 31,
        CashSilver = 32,
        TotalFriend = 33,
        Gender = 34,
        Age = 35,
        Married = 36,
        Level = 37,
        Like = 38,
        Games = 39,
        Description = 40,
        Online = 41,
        Myself = 42,
        Language = 43,
        Trust = 44,
        Page = 45,
        TrustList = 46,
        ChatAble = 47,
        IsFriend = 48,
        /// <summary>
        /// UrlFacebook is 49 here but 50 in ATH_ParameterCode, so a key must come from the enum of
        /// the module that reads it.
        /// </summary>
        UrlFacebook = 49,
        UrlTwitter = 50,
        GiftcodeFromLanding = 51,
        IsLiked = 52,
        PublicProfile = 53,
        GenderValue = 54,
        MarriedValue = 55,
        InviteTotal =56,
        IsProfileComplete=57,
        MsgTotal = 58
    }
}
