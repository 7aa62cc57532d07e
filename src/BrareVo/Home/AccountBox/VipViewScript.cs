/*
 * Shows the player's VIP level, points and level icon, and fills a row for each VIP tier with its
 * threshold and name. It then sets a slider to where the player's points fall between tiers,
 * giving each tier an equal share of the bar. The exchange button is shown and wired only when the
 * client config enables exchange.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilites;
using CoUp.View;
using BrareVo.Home.View;

namespace BrareVo.Home.AccountBox
{
    public class VipViewScript : MonoBehaviour
    {
        /// <summary>
        /// sprites quyền lực
        /// </summary>
        public Sprite[] IconVipSprites;
        /// <summary>
        /// VIP list các mức vip
        /// </summary>
        public Transform[] listVip;

        /// <summary>
        /// Image VIP hiện tại
        /// </summary>
        public Image imgCurrentVip;

        /// <summary>
        /// Level VIP 
        /// </summary>
        public Text txtVipLevel;
        /// <summary>
        /// Điểm VIP 
        /// </summary>
        public Text txtVipPoint;

        /// <summary>
        /// Slider VIP
        /// </summary>
        public Slider progressVip;

        public UIButton btnExchange;

        int cacheVipLevel;

        void Start()
        {
            // Shows or hides the button by the config flag; the listener is added only when the
            // flag is on.
            btnExchange.gameObject.SetActive(AppConfig.ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE);
            if (AppConfig.ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE && btnExchange)
            {
                btnExchange.onClick.AddListener(BtnExchangeClicked);
            }
        }

        void BtnExchangeClicked()
        {
            HomeScript.Instance.ShowChargingBoxAndOpenExchangeTab();
        }
        /// <summary>
        /// Cập nhật thông tin VIP
        /// </summary>
        /// <param name="vip_level">Cấp VIP</param>
        /// <param name="vip_point">Điểm VIP</param>
        public void UpdateVipInfor(byte vip_level, int vip_point)
        {
            txtVipLevel.text = string.Format("{0}", vip_level);
            txtVipPoint.text = MoneyHelper.FormatAbsoluteWithoutUnit(vip_point);
            // The level is used as the sprite index. A level past the last sprite leaves the
            // current icon in place.
            if (vip_level < IconVipSprites.Length)
            {
                imgCurrentVip.sprite = IconVipSprites[vip_level];
            }
            cacheVipLevel = vip_level;
        }

        public void UpdateVipDetails(GameProtocol.ACC.VipDetail[] vipDetails)
        {
            // The server list must have exactly one entry per row; otherwise no row or slider
            // value is changed.
            if (vipDetails.Length != listVip.Length)
                return;
            int needPoint = 0;
            int measure = 0;
            int indexHightLine = 0;
            for (int i = 0; i < vipDetails.Length; i++)
            {
                listVip[i].Find("value").GetComponent<Text>().text = MoneyHelper.FormatAbsoluteWithoutUnit(vipDetails[i].MinVip);
                listVip[i].Find("name").GetComponent<Text>().text = vipDetails[i].VipName;

                // The loop ends with the last tier whose MinVip the points reach. needPoint is the
                // points above that tier's minimum, and measure is the gap to the next tier, or 0
                // at the top tier.
                if (AppConfig.ClientConfig.UserInfo.VIP_POINT >= vipDetails[i].MinVip)
                {
                    indexHightLine = i;
                    needPoint = AppConfig.ClientConfig.UserInfo.VIP_POINT - vipDetails[i].MinVip;

                    if (i <= vipDetails.Length - 2)
                        measure = vipDetails[i + 1].MinVip - vipDetails[i].MinVip;
                    else
                        measure = 0;
                }
            }
            // Each tier step is 1/(n-1) of the bar. For example, with MinVip 0, 100, 300, 600,
            // 1000 and 400 points: index 2, step 0.25, needPoint 100, measure 300, so the value is
            // 0.5 + 100/300 × 0.25 ≈ 0.583.
            float value = 1f / (vipDetails.Length - 1);
            float defaultSizeLayout = indexHightLine * value;

            // Points exactly on a tier's minimum give needPoint 0, so the bar sits on that tier's
            // mark.
            if (needPoint > 0)
            {
                float curLines = (float)needPoint / (float)measure * value;
                progressVip.value = defaultSizeLayout + curLines;
            }
            else
            {
                progressVip.value = defaultSizeLayout;
            }
        }

    }
}
