using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.PNG
{

    /// <summary>
    /// Cap nhat cho tien form game
    /// </summary>
    public class PNG0_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Cap nhat cho tien form game
        /// </summary>
        public PNG0_Response(string coderun, Dictionary<byte, object> data) : base(data)
        {
        }

        /// <summary>
        /// PNG0_Response declares no data members; only the PNG0 code is set here.
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.PNG0.ToString();
        }
	}
}
