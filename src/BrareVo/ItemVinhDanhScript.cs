/*
 * Fills one row of a ranking list. stt is the zero-based position: the top three rows show their
 * own badge object, and later rows show the one-based number as text. Every row shows the nickname
 * and the formatted winnings.
 */
using UnityEngine;
using UnityEngine.UI;
using GameProtocol.SLT;
using CoUp;
using epic.common;

namespace BrareVo
{
	public class ItemVinhDanhScript : MonoBehaviour {
		[SerializeField]
		private Text textAccount;
		[SerializeField]
		private Text textWin;
		[SerializeField]
		private Text txtRank;
		[SerializeField]
		private GameObject imgRank1;
		[SerializeField]
		private GameObject imgRank2;
		[SerializeField]
		private GameObject imgRank3;

		public void SetData(GameProtocol.SLT.TopGame data,int stt){
			// All markers are hidden first, so a reused row never keeps the badge or number from
			// its previous position.
			imgRank1.SetActive (false);
			imgRank2.SetActive (false);
			imgRank3.SetActive (false);
			txtRank.gameObject.SetActive (false);
			switch (stt) {
			case 0:
				imgRank1.SetActive (true);
				break;
			case 1:
				imgRank2.SetActive (true);
				break;
			case 2:
				imgRank3.SetActive (true);
				break;
			default:txtRank.gameObject.SetActive(true);
				txtRank.text = string.Format ("{0}", stt + 1);
				break;

			}
			 textAccount.text = data.Nickname;
			this.textWin.text = Utils.formatNumber(data.WinCash);
		}
	}
}
