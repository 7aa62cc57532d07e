namespace BrareVo.Home.Inbox
{
    /// <summary>
    /// Indices of the inbox items in ObjectPool.startupPools (as HomeScript.PrefabMapping orders them).
    /// </summary>
    public enum InboxTypePool
    {
        Title = 8,
        TabButton = 9
    }
}
