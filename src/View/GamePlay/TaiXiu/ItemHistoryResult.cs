/*
 * Fills one history row with dice faces from TaiXiuViewScript's atlas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.TaiXiu
{
    public class ItemHistoryResult : MonoBehaviour
    {
        [SerializeField]
        Image[] sprDices;

        void Awake()
        {
        }

        public void InitData(byte[] dices)
        {
            // sprDices needs at least as many images as there are dice values.
            for (int i = 0 ; i < dices.Length; i++)
            {
                TaiXiuViewScript.Instance.GetAtlasDice(sprDices[i],dices[i]);
            }
        }
    }
}
