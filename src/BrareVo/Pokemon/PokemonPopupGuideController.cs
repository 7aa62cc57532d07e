/*
 * Drives the guide popup's data. At start it registers Photon serializers for the two SLF
 * win-factor types and a handler for Request_DataSLF1. That handler sends an SLF1 request for the
 * current bet and hands the parsed response to the view as Response_DataSLF1.
 */
using System.Collections;
using System.Collections.Generic;
using Interface;

namespace BrareVo.Pokemon
{
	public class PokemonPopupGuideController : CoreBase.Controller.PopupController
	{
		public PokemonPopupGuideController(IView view) : base(view)
		{
			
		}
		
		public override void StartController()
		{
			base.StartController();
            Network.Network.RegisterPhotonObject(typeof (GameProtocol.SLF.WinFactorItem), GameProtocol.SLF.WinFactorItem.RegisterType, GameProtocol.SLF.WinFactorItem.Serialize, GameProtocol.SLF.WinFactorItem.Desserialize);
            Network.Network.RegisterPhotonObject(typeof (GameProtocol.SLF.WinFactor), GameProtocol.SLF.WinFactor.RegisterType, GameProtocol.SLF.WinFactor.Serialize, GameProtocol.SLF.WinFactor.Desserialize);

			RegisterEventHandler(Request_DataSLF1);
		}
		
		void Request_DataSLF1(params object[] param)
		{
			// A trial bet of 0 is sent as blind 10,000, and any other bet is cast to int, so 1000
			// is sent as 1000.
			GameProtocol.SLF.SLF1_Request request = new GameProtocol.SLF.SLF1_Request
			{
				Blind = PokemonScript.staticBet == 0 ? 10_000 : (int) PokemonScript.staticBet
			};
			Listener.DataListener responseEvent = new Listener.DataListener(OnResponse_DataSLF1);
			Network.Network.SendOperation(request, responseEvent);
		}
		
		/// <summary>
		/// Parses the raw dictionary into SLF1_Response and yields once with nothing more to do.
		/// </summary>
		IEnumerator OnResponse_DataSLF1(string coderun, Dictionary<byte, object> data)
		{
			GameProtocol.SLF.SLF1_Response response = new GameProtocol.SLF.SLF1_Response(data);
			View.OnUpdateView(PokemonViewEvent.Response_DataSLF1, response);
			yield return null;
		}
	}
}
