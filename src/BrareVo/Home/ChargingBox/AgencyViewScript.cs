/*
 * Rebuilds the full agency list by clearing holder and spawning one item per distributor from pool
 * entry 7. Items are numbered from 1, and each click goes to
 * ChargingBoxViewScript.Instance.OnAgencyFullItemClicked.
 */
using Co;
using CoUp.View;
using UnityEngine;

namespace BrareVo.Home.ChargingBox
{
	public class AgencyViewScript : MonoBehaviour
	{
		public Transform holder;
		 
		public void ShowListAgency(GameProtocol.ACC.Distributor[] distributors)
		{
			if (holder.childCount > 0)
			{
				foreach (Transform child in holder)
				{
					Destroy(child.gameObject);
				}
			}

			int size = distributors.Length;
			for (var i = 0; i < size; i++)
			{
				GameProtocol.ACC.Distributor distributor = distributors[i];
				GameObject go = ObjectPool.Spawn(ObjectPool.instance.startupPools[7].prefab, holder, Vector3.zero,
					Quaternion.identity);
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;

				AgencyItemScript item = go.GetComponent<AgencyItemScript>();
				item.UpdateInfor(i + 1, distributor.Id, distributor.Name, distributor.PhoneNumber, distributor.Address, distributor.FbUrl, distributor.Level);
				// Instance is not checked here, so it must exist whenever this list is shown.
				item.ItemClickHandler = ChargingBoxViewScript.Instance.OnAgencyFullItemClicked;
			}
		}
	}
}
