namespace BrareVo.Home.ChargingBox
{
	/// <summary>
	/// Exchange sub-tab ids, as the server lists them in the PAY0 reply for the exchange type.
	/// </summary>
	public enum eCategoryId : byte
	{
		EXCHANGE_MONEY = 1,
		EXCHANGE_ITEM = 2,
	}

	/// <summary>
	/// Epic-card sub-tab ids, read from the same PAY0 exchange reply as eCategoryId.
	/// </summary>
	public enum HOME_CATE : byte
	{
		GIFT_CODE = 3,
		MY_CARDS = 4,
	}
}
