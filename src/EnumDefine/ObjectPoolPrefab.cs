namespace EnumDefine
{
    /// <summary>
    /// Indexes into Co.ObjectPool.instance.startupPools of the Tai Xiu scene (0 chips, 2 history
    /// items, 8 my-bet details).
    /// </summary>
    public enum ObjectPoolPrefab
    {
        TAIXIU_ITEM_HISTORY_RESULT = 1
    }
}
