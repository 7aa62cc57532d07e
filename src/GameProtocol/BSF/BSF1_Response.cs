/*
 * Defines the BSF1 response, which adds no parameters; both constructors and SetCodeRun set
 * CodeRun to "BSF1".
 */
using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.BSF
{
	public class BSF1_Response : ResponseBase
	{
		public BSF1_Response(Dictionary<byte, object> dict) : base(dict)
		{
			CodeRun = "BSF1";
		}

		public BSF1_Response() { CodeRun = "BSF1"; }

		public override void SetCodeRun()
		{
			CodeRun = "BSF1";
		}
	}
}
