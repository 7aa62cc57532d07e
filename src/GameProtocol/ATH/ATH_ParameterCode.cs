/*
 * Byte keys 10 to 56 for login-related fields. Several members are aliases that share another
 * member's number.
 */
namespace GameProtocol.ATH
{
    public enum ATH_ParameterCode : byte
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
        Message = 22,
        FacebookID = 23,
        Fullname = 24,
        Firstname = 25,
        Lastname = 26,
        PhoneNumber=27,
        VipPoint = 28,
        Games = 29,
        TotalSpin = 30,
        CashSilver = 31,
        GiftCodeCount = 32,
        MailCount = 33,
        Type = 34,
        IsExChange = 35,
        TwitterID = 36,
        Language=37,
        TotalFriend=38,
        Gender=39,
        Age=40,
        Married=41,
        Level=42,
        Like=43,
        Description=44,
        CountDown = 45,
        UrlUpdate =46,
        Platform =47,
        PublicProfile=48,
        UrlTwitter=49,
        UrlFacebook=50,
        IsProfileComplete=51,
        DotChat=52,
        DotMail=53,
        TotalMsg =54,
        InviteTotal =55,
        /// <summary>
        /// GameID, VipID and NextKickTime reuse the values of GameId, VipId and CountDown (20, 19
        /// and 45), so either spelling writes the same key. Converting the byte back yields a
        /// single enum value, and ToString on it may print either name.
        /// </summary>
        GameID = GameId,
        VipID = VipId,
        NextKickTime = CountDown,
        Url = 56
    }
}
