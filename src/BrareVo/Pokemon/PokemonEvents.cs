namespace BrareVo.Pokemon
{
	/// <summary>
	/// Names of the Pokemon controllers' UI event handlers (dispatched by method name).
	/// </summary>
	public static class PokemonControllerEvent
	{
		public const string Request_DataSLF1 = "Request_DataSLF1";
		public const string Request_ListJackpotSLF0 = "Request_ListJackpotSLF0";
	}

	/// <summary>
	/// Names of the Pokemon views' update handlers (dispatched by method name).
	/// </summary>
	public static class PokemonViewEvent
	{
		public const string Response_DataSLF1 = "Response_DataSLF1";
	}
}
