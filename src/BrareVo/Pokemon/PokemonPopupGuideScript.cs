/*
 * Shows the payout guide popup. At start it picks a sprite set from the static bet, assigns it to
 * the images and hides the content. Each time the popup opens, the content is hidden again and
 * fresh SLF1 data is requested. The response fills one text per win row and then reveals the
 * content.
 */
using System.Collections.Generic;
using System.Linq;
using CoreBase.Controller;
using GameProtocol.SLF;
using BrareVo.MiniPoker;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
	public class PokemonPopupGuideScript : PopupScript
	{
		[SerializeField] Transform content;
		[SerializeField] List<Image> images;
		[SerializeField] List<Text> texts;

		/// <summary>
		/// Holds one template per row, filled from that row's factors after reversal. The last row
		/// has only two slots; string.Format ignores extra arguments but throws if given fewer than
		/// a template needs.
		/// </summary>
		private List<string> stringsTemp = new List<string>
		{
			"5 {0}\n4 x{1}\n3 x{2}",
			"5 x{0}\n4 Bonus x{1}\n3 Bonus x{2}",
			"5 FreeSpin x{0}\n4 FreeSpin x{1}\n3 FreeSpin x{2}",
			"5 x{0}\n4 x{1}\n3 x{2}",
			"5 x{0}\n4 x{1}\n3 x{2}",
			"5 x{0}\n4 x{1}\n3 x{2}",
			"5 x{0}\n4 x{1}",
		};
		
		protected override Interface.IController CreateController()
		{
			return new PokemonPopupGuideController(this);
		}

		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart();
			RegisterUpdateEvent(Response_DataSLF1);
			
			List<Sprite> sprResults;
			switch (PokemonScript.staticBet)
			{
				case 100:
					sprResults = PokemonScript.instance.sprResultsLv1;
					break;
				case 1000:
					sprResults = PokemonScript.instance.sprResultsLv2;
					break;
				// Any bet other than 100 or 1000, including the trial bet 0 and 10000, uses the
				// Lv3 sprites.
				default:
					sprResults = PokemonScript.instance.sprResultsLv3;
					break;
			}

			// sprResults must hold at least images.Count sprites.
			for (int i = 0; i < images.Count; i++)
			{
				images[i].sprite = sprResults[i];
			}

			content.gameObject.SetActive(false);
		}

		public override void Show(bool show)
		{
			base.Show(show);
			if (show)
			{
				content.gameObject.SetActive(false);
				Controller.OnHandleUIEvent(PokemonControllerEvent.Request_DataSLF1);
			}
		}

		void Response_DataSLF1(params object[] param)
		{
			GameProtocol.SLF.SLF1_Response response = (GameProtocol.SLF.SLF1_Response)param[0];
			for (int i = 0; i < response.WinFactorItems.Length; i++)
			{
				// Rows past the shorter of the templates and texts lists are skipped.
				if (i < stringsTemp.Count && i < texts.Count)
				{
					// The array is reversed in place, so factors [a, b, c] fill {0}=c, {1}=b,
					// {2}=a. A factor of -1 prints the fixed "Nổ hũ" label instead of a number.
					System.Array.Reverse(response.WinFactorItems[i].WinFactors);
					texts[i].text = string.Format(stringsTemp[i], response.WinFactorItems[i].WinFactors.Select(x => x.Factor == -1 ? "Nổ hũ" : x.Factor.ToString()).ToArray());
				}
			}
			
			content.gameObject.SetActive(true);
		}
	}
}
