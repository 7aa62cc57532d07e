/*
 * Shows jackpot amounts per game for one chosen blind in a popup, refreshing every five seconds
 * while the home scene is active. When the container scales in from zero, the popup restarts a
 * light-blink coroutine, builds the blind tabs once from TopHuInitializer.GameConfigs and lists
 * the first blind. Picking a tab recolours the tabs, stops the running refresh, recycles the old
 * rows to the object pool and clears the per-blind caches before starting a new refresh loop. Each
 * pass fills a map keyed "blind-GameID" with jackpots, then spawns or reorders one row per game of
 * the chosen blind and animates its money text from the last shown value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using Co;
using CoUp.View;
using DG.Tweening;
using GameProtocol.ATH;
using BrareVo.Home.Controller;
using UnityEngine;
using UnityEngine.UI;
using CoreBase;
using ExitGames.Client.Photon;
using Interface;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace BrareVo.Home.TopHu
{
    public class TopHuScript : PopupScript
    {
        public Transform container;
        public GameObject jackpotGamePref;
        public Transform jackpotParent;
        public GameObject blindTabPref;
        public Transform blindTabParent;
        public Image lightOn;
        public Image lightOff;
        private bool popupOpen = false;
        /// <summary>
        /// Maps each blind tab's button to its tab object, so InstantiateTopHu can highlight the
        /// pressed tab and whiten the others.
        /// </summary>
        private Dictionary<UnityEngine.UI.Button, GameObject> buttonDic = new Dictionary<UnityEngine.UI.Button, GameObject>();

        /// <summary>
        /// Handle of the blink loop, kept so a reopen stops the old loop and only one loop toggles
        /// the lights.
        /// </summary>
        Coroutine turnLight;
        bool initHeader = false;
        /// <summary>
        /// Stays -1 until the tabs are built, then holds the first tab's blind; with -1 no row
        /// matches.
        /// </summary>
        long firstBlind = -1;
        /// <summary>
        /// Handle of the running refresh loop, stopped before another starts so only one loop
        /// writes the caches.
        /// </summary>
        Coroutine corInitJackPot = null;

        /// <summary>
        /// Jackpot per "blind-GameID" key for every game and blind, e.g. blind 1000 of SLOT3 gives
        /// "1000-SLOT3"; entries are updated or added but never removed.
        /// </summary>
        SortedDictionary<string, long> dicTopHu = new SortedDictionary<string, long>();
        /// <summary>
        /// Last value shown per key of the chosen blind, used as the start of the count animation
        /// on the next pass.
        /// </summary>
        Dictionary<string, long> dicJackpot = new Dictionary<string, long>();
        /// <summary>
        /// One item per GameID, reused across refreshes of one blind so items are not spawned
        /// again.
        /// </summary>
        private Dictionary<string, GameObject> dicJackpotGame = new Dictionary<string, GameObject>();

        /// <summary>
        /// Rows placed by the latest refresh pass, recycled to the pool when another blind is
        /// chosen.
        /// </summary>
        List<GameObject> topHuItemObj;
        /// <summary>
        /// Binds a TopHuController to this view.
        /// </summary>
        protected override IController CreateController()
        {
            return new TopHuController(this);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
        }

        /**
         * Core game script init after
         */
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
        }

        #region top hu

        // **********************
        // Top Hũ
        // **********************

        private void HideSettingPanel()
        {
            ShowPopup(false);
        }

        /// <summary>
        /// Acts only while the container's scale is zero, so a call on an already open popup does
        /// nothing; the list is filled after the 0.2 s scale-in ends.
        /// </summary>
        public void ShowPopup(bool isShow)
        {
            if (container.localScale == Vector3.zero)
            {
                container.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                    if (turnLight != null)
                        StopCoroutine(turnLight);
                    turnLight = StartCoroutine(TurnLightOnOff());
                    DisplayTopHu();
                });
            }
        }

        /// <summary>
        /// Assumes each config's Jackpots is at least as long as Blinds, since Jackpots[j] is read
        /// for every Blinds[j].
        /// </summary>
        private void DisplayTopHu()
        {
            GameConfig[] _GameConfigs = TopHuInitializer.GameConfigs;
            if (_GameConfigs != null && _GameConfigs.Length > 0)
            {
                for (int i = 0; i < _GameConfigs.Length; i++)
                {
                    GameConfig _GameConfig = _GameConfigs[i];
                    if (_GameConfig.Blinds != null && _GameConfig.Blinds.Length > 0)
                    {
                        for (int j = 0; j < _GameConfig.Blinds.Length; j++)
                        {
                            if (dicTopHu.ContainsKey(_GameConfig.Blinds[j] + "-" + _GameConfig.GameID))
                                dicTopHu[_GameConfig.Blinds[j] + "-" + _GameConfig.GameID] = _GameConfig.Jackpots[j];
                            else
                                dicTopHu.Add(_GameConfig.Blinds[j] + "-" + _GameConfig.GameID, _GameConfig.Jackpots[j]);
                        }
                    }

                    // InstantiateHeaderBlind sets initHeader, so the tabs come only from the first
                    // config whose Blinds is not null.
                    if (!initHeader)
                        InstantiateHeaderBlind(_GameConfig);
                }
            }

            // hiển thị bàn khi click vào
            InstantiateTopHu(firstBlind, null);
        }

        // tạo header bl
        private void InstantiateHeaderBlind(GameConfig gameConfig)
        {
            if (gameConfig.Blinds != null)
            {
                // Removes any tabs left from an earlier build before new ones are added.
                DestroyChildInObject(blindTabParent);

                for (int i = 0; i < gameConfig.Blinds.Length; i++)
                {
                    GameObject _blindsTab = Instantiate(blindTabPref, blindTabParent, false);

                    // Integer division gives the label: 5000 shows "5K", 2500 shows "2K", 500
                    // shows "500".
                    if(gameConfig.Blinds[i] / 1000 > 0)
                        _blindsTab.GetComponent<Text>().text = String.Format("{0}K", gameConfig.Blinds[i]/1000);
                    else
                        _blindsTab.GetComponent<Text>().text = gameConfig.Blinds[i].ToString();

                    // A per-iteration copy, so each listener keeps its own blind rather than
                    // sharing the loop variable.
                    long blindId = gameConfig.Blinds[i];
                    UIButton button = _blindsTab.GetComponent<UIButton>();
                    _blindsTab.GetComponent<UIButton>().onClick.AddListener(() => { InstantiateTopHu(blindId, button); });
                    buttonDic.Add(_blindsTab.GetComponent<UIButton>(), _blindsTab);
                    // The first tab starts highlighted and becomes the blind listed on open.
                    if (i == 0)
                    {
                        _blindsTab.GetComponent<Text>().color = Color.yellow;
                        firstBlind = gameConfig.Blinds[i];
                    }
                }

                initHeader = true;
            }
        }

        /// <summary>
        /// A null button skips the tab recolouring, as on the first listing after open.
        /// </summary>
        public void InstantiateTopHu(long bindId, UIButton button)
        {
            if(button != null)
            {
                foreach(UnityEngine.UI.Button butt in buttonDic.Keys)
                {
                    if(butt == button)
                        butt.GetComponent<Text>().color = Color.yellow;
                    else
                        butt.GetComponent<Text>().color = Color.white;

                }
            }
            // Stops the old loop before the caches are cleared, so it cannot keep writing rows for
            // the previous blind.
            if(corInitJackPot != null)
                StopCoroutine(corInitJackPot);
            // The old blind's rows go back to the pool, so only the chosen blind's games are listed;
            // the new rows count up from 0.
            DestroyTopHuChild(topHuItemObj);
            // Emptied so the next pass spawns fresh rows instead of reaching for the ones just
            // recycled.
            dicJackpotGame.Clear();
            dicJackpot.Clear();
            corInitJackPot = StartCoroutine(IEInitJackPot(bindId));
        }
        /// <summary>
        /// Loops until the active scene is no longer the home scene, re-reading the configs so
        /// changed jackpots show on the next pass.
        /// </summary>
        private IEnumerator IEInitJackPot(long bindId)
        {
            while (TagAssetBundle.SceneName.HOME_SCENE.Equals(SceneManager.GetActiveScene().name))
            {
                GameConfig[] _GameConfigs = TopHuInitializer.GameConfigs;
                if (_GameConfigs != null && _GameConfigs.Length > 0)
                {
                    for (int i = 0; i < _GameConfigs.Length; i++)
                    {
                        GameConfig _GameConfig = _GameConfigs[i];
                        if (_GameConfig.Blinds != null && _GameConfig.Blinds.Length > 0)
                        {
                            for (int j = 0; j < _GameConfig.Blinds.Length; j++)
                            {
                                if (dicTopHu.ContainsKey(_GameConfig.Blinds[j] + "-" + _GameConfig.GameID))
                                    dicTopHu[_GameConfig.Blinds[j] + "-" + _GameConfig.GameID] = _GameConfig.Jackpots[j];
                                else
                                    dicTopHu.Add(_GameConfig.Blinds[j] + "-" + _GameConfig.GameID, _GameConfig.Jackpots[j]);
                            }
                        }
                    }
                }

                // A new list each pass holds exactly this pass's rows, reused ones included, for
                // the next recycle.
                topHuItemObj = new List<GameObject>();
                int index = 0;
                // Sorted by jackpot across all blinds, so rows appear highest first.
                foreach (KeyValuePair<string, long> kv in dicTopHu.OrderByDescending(key => key.Value))
                {
                    // Part 0 is the blind and part 1 the GameID, e.g. "1000-SLOT3" gives "1000"
                    // and "SLOT3".
                    string[] splitString = kv.Key.Split('-');
                    // Compares the blind as text, so a bindId of -1 matches no key.
                    if (splitString[0] != null && bindId.ToString().Equals(splitString[0]))
                    {
                        GameObject go = null;
                        if (!dicJackpotGame.ContainsKey(splitString[1]))
                        {
                            // tạo item nếu chưa tồn tại.
                            go = ObjectPool.Spawn(ObjectPool.instance.startupPools[12].prefab, jackpotParent, Vector3.zero, Quaternion.identity);
                            // Loads the icon named "top_" plus the lowercase GameID, e.g.
                            // "top_slot3"; the callback captures go and fades the icon to white at
                            // native size.
                            LoadAssetBundle.LoadSpriteToAtlas(AssetBundles.TagAssetBundle.Tag_UI.TAG_UI_HOME, AssetBundles.TagAssetBundle.AtlasName.HOME_ATLAS, "top_" + splitString[1].ToLower(), delegate (Sprite sprite) {
                                go.GetComponent<ThItemScript>().iconImage.sprite = sprite;
                                go.GetComponent<ThItemScript>().iconImage.DOColor(Color.white, 0.5f);
                                go.GetComponent<ThItemScript>().iconImage.SetNativeSize();
                            });
                            // Known GameIDs get a display name; any other ID keeps the prefab's
                            // text.
                            switch (splitString[1])
                            {
                                case "SLOT3":
                                    go.GetComponent<ThItemScript>().gameName.text = "Chim điên";
                                    break;

                                case "SLOT5":
                                    go.GetComponent<ThItemScript>().gameName.text = "Pokémon";
                                    break;

                                case "MINI_POKER":
                                    go.GetComponent<ThItemScript>().gameName.text = "Mini poker";
                                    break;

                                case "CAO_THAP":
                                    go.GetComponent<ThItemScript>().gameName.text = "Cao thấp";
                                    break;
                                    
                            }

                            dicJackpotGame.Add(splitString[1], go);
                        }
                        else
                        {
                            go = dicJackpotGame[splitString[1]];
                            // A reused row is moved to its rank in the sorted order.
                            go.transform.SetSiblingIndex(index);
                        }

                        // The first time a key is shown after a blind change, the count runs from
                        // 0 up to the jackpot.
                        if (!dicJackpot.ContainsKey(kv.Key))
                        {
                            // thêm mới
                            dicJackpot.Add(kv.Key, kv.Value);
                            go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().START_VALUE = 0;
                            go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().END_VALUE = kv.Value;
                            go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().Effect();
                        }
                        else
                        {
                            // giá trị thay đổi
                            if (dicJackpot[kv.Key] != kv.Value)
                            {
                                // Counts from the previous value to the new one, e.g. 900 to 950.
                                go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().START_VALUE = dicJackpot[kv.Key];
                                go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().END_VALUE = kv.Value;
                                go.GetComponent<ThItemScript>().moneyTxt.GetComponent<global::View.GamePlay.Slot.EffectText>().Effect();
                            }
                            else
                                go.GetComponent<ThItemScript>().moneyTxt.text = Utilites.MoneyHelper.FormatNumberAbsolute(kv.Value);

                            // Stored so the next pass animates from this value.
                            dicJackpot[kv.Key] = kv.Value;
                        }

                        topHuItemObj.Add(go);
                    }
                    // Counts every entry, other blinds too, so the sibling index is the rank in
                    // the full list: with A 900 (blind 500), B 800 (blind 1000) and C 700 (blind
                    // 500), blind 500 puts A at 0 and C at 2.
                    index++;
                }

                // Jackpots are polled every five seconds.
                yield return new WaitForSeconds(5f);
            }

            yield return null;
        }

        /// <summary>
        /// Returns rows to the pool; the list itself is replaced on the next pass.
        /// </summary>
        private void DestroyTopHuChild(List<GameObject> topHuItemObj)
        {
            if (topHuItemObj != null && topHuItemObj.Count > 0)
            {
                foreach (var obj in topHuItemObj)
                    ObjectPool.Recycle(obj);
            }
        }

        private void DestroyChildInObject(Transform headerTabParent)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old tabs are still
            // children until then.
            foreach (Transform go in headerTabParent)
            {
                Destroy(go.gameObject);
            }
        }

        #endregion

        #region UI

        // **********************
        // Effect
        // **********************

        private IEnumerator TurnLightOnOff()
        {
            // Flips both images every 0.3 s; they stay opposite only if they start opposite, and
            // the loop ends once the home scene is left.
            while (TagAssetBundle.SceneName.HOME_SCENE.Equals(SceneManager.GetActiveScene().name))
            {
                yield return new WaitForSeconds(0.3f);
                lightOn.enabled = !lightOn.enabled;
                lightOff.enabled = !lightOff.enabled;
            }
        }

        #endregion

    }
}
