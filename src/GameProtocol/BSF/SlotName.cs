/*
 * Gives each Tai Xiu bet slot a byte id from 0 to 41; each family of six slots takes six
 * consecutive ids.
 */
namespace GameProtocol.BSF
{
    /// <summary>
    /// Tai Xiu bet slots by id. TotalN is slot N (4 to 23); the others fill the ids around them.
    /// </summary>
    public enum SlotName : byte
    {
        eSlotType_TaiXiu = 0,
        Tai = 1,
        Tam1 = 2,
        /// <summary>
        /// No member has id 3, so a cast of 3 to SlotName gives an unnamed value.
        /// </summary>
        Total4 = 4,
        Total5 = 5,
        Total6 = 6,
        Total7 = 7,
        Total8 = 8,
        Total9 = 9,
        Total10 = 10,
        Total11 = 11,
        Total12 = 12,
        Total13 = 13,
        Total14 = 14,
        Total15 = 15,
        Total16 = 16,
        Total17 = 17,
        Total18 = 18,
        Total19 = 19,
        Total20 = 20,
        Total21 = 21,
        Total22 = 22,
        Total23 = 23,
        /// <summary>
        /// TamDongK is 23 + K; for example, TamDong4 is 27.
        /// </summary>
        TamDong1 = 24,
        TamDong2 = 25,
        TamDong3 = 26,
        TamDong4 = 27,
        TamDong5 = 28,
        TamDong6 = 29,
        /// <summary>
        /// DoiTatK is 29 + K; for example, DoiTat1 is 30.
        /// </summary>
        DoiTat1 = 30,
        DoiTat2 = 31,
        DoiTat3 = 32,
        DoiTat4 = 33,
        DoiTat5 = 34,
        DoiTat6 = 35,
        /// <summary>
        /// BaThuongK is 35 + K, ending at BaThuong6 = 41, the highest id.
        /// </summary>
        BaThuong1 = 36,
        BaThuong2 = 37,
        BaThuong3 = 38,
        BaThuong4 = 39,
        BaThuong5 = 40,
        BaThuong6 = 41
    }
}
