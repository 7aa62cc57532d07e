/*
 * Drives one row of an agency list. UpdateInfor fills the row's labels and caches the agency id,
 * level and fanpage link for the row's two buttons. The fanpage button opens the cached link, and
 * the transfer button passes the cached id and level to ItemClickHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using CoUp.View;

namespace BrareVo.Home.ChargingBox
{
    public class AgencyItemScript : MonoBehaviour
    {

        public Text txtSTT;
        public Text txtName;
        public Text txtPhone;
        public Text txtAddress;

        public UIButton btnFanpage;
        public UIButton btnTransfer;

        long cacheId;
        byte cacheLevel;
        string fanpageUrl = string.Empty;
        // Use this for initialization
        void Start()
        {
            if (btnFanpage)
            {
                btnFanpage.onClick.AddListener(BtnFanpageClicked);
            }
            if (btnTransfer)
            {
                btnTransfer.onClick.AddListener(BtnTransferClicked);
            }
        }

        /// <summary>
        /// Each label is optional and skipped when unassigned, so one script serves rows that show
        /// fewer columns.
        /// </summary>
        public void UpdateInfor(int index, long id, string name, string phone, string address, string fanpage, byte level)
        {
            cacheId = id;
            fanpageUrl = fanpage;
            cacheLevel = level;
            if (txtSTT)
            {
                txtSTT.text = index.ToString();
            }
            if (txtName)
            {
                txtName.text = name;
            }
            if (txtPhone)
            {
                txtPhone.text = phone;
            }
            if (txtAddress)
            {
                txtAddress.text = address;
            }
        }

        void BtnFanpageClicked()
        {
            Application.OpenURL(fanpageUrl);
        }

        /// <summary>
        /// Does nothing when no handler has been assigned.
        /// </summary>
        void BtnTransferClicked()
        {
            if (ItemClickHandler != null)
            {
                ItemClickHandler(cacheId, cacheLevel);
            }
        }

        //Click item delegate
        public delegate void ItemClick(long id, byte level);
        /// <summary>
        /// Assigned by whoever builds the row; it receives the values cached by the last
        /// UpdateInfor call.
        /// </summary>
        public ItemClick ItemClickHandler;
    }
}
