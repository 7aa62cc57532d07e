namespace BrareVo.Utilities.Facebook
{
    /// <summary>
    /// One Facebook friend of the signed-in user, as the Graph API lists it.
    /// </summary>
    public class FacebookFriend
    {
        public string FacebookName { get; set; }
    }
}
