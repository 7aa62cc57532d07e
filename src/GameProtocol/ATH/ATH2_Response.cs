/*
 * Defines the parameterless ATH2 response, whose CodeRun is set only by SetCodeRun.
 */
using GameProtocol.Protocol;


namespace GameProtocol.ATH
{
    public class ATH2_Response : ResponseBase
    {
        public ATH2_Response() { }
		public override void SetCodeRun()
        {
            CodeRun = "ATH2";
        }

    }
}
