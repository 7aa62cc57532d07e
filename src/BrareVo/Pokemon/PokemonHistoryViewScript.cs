/*
 * Runs the game-history popup. Its container starts scaled to zero, and 20 hidden rows are cloned
 * from the first child of the list. Opening fades the backdrop to half opacity, fades and scales
 * the container in, and requests the history list only once that animation ends. The result area
 * stays hidden until the reply arrives. Each reply hides every row and fills pooled rows from the
 * records. Closing reverses the tweens and then deactivates both objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreBase;
using Interface;
using GameProtocol.SLF;
using epic.common;

namespace BrareVo.Pokemon
{
    public class PokemonHistoryViewScript : ViewScript
    {

        [SerializeField]
        private Button btnClose;
        [SerializeField]
        private Transform background;
        [SerializeField]
        private Transform container;
        [SerializeField]
        private Transform content;
        [SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        private Transform listContent;

        private CanvasGroup cgContainer;
        private Image imgBackground;
        private GameObject itemTemp;
        /// <summary>
        /// Duration of every show and hide tween, in seconds.
        /// </summary>
        private float TIME_SHOW_UP = 0.35f;

        private List<GameObject> itemPools = new List<GameObject>();

        protected override IController CreateController()
        {
            return new PokemonHistoryController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            AddButtonListener();

            // Scale zero keeps the popup invisible until Show(true) scales it up.
            container.localScale = Vector3.zero;

            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();

            itemTemp = listContent.GetChild(0).gameObject;
            itemTemp.SetActive(false);

            // The template was made inactive first, so these clones start inactive and count as
            // free.
            for(int i = 0; i < 20; ++i)
            {
                GameObject newItem = Instantiate(itemTemp, listContent);
                itemPools.Add(newItem);
            }

            RegisterUpdateEvent(Response_SLF3);
        }

        /// <summary>
        /// Reuses the first inactive pooled row; if none is free, it clones another, so the pool
        /// grows to the longest list.
        /// </summary>
        GameObject GetGameObjectItem()
        {
            foreach (GameObject start in itemPools)
            {
                if (start.activeSelf == false)
                {
                    start.SetActive(true);
                    return start;
                }
            }

            GameObject newItem = Instantiate(itemTemp, listContent);
            itemPools.Add(newItem);
            newItem.SetActive(true);
            return newItem;
        }

        private void AddButtonListener()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
        }

        private void BtnCloseClicked()
        {
            Show(false);
        }

        public void Show(bool show)
        {
            // Kills running tweens without completing them, so a close interrupted by reopening
            // never runs its deactivate callback.
            imgBackground.DOKill();
            cgContainer.DOKill();
            container.DOKill();
            // Resets the list to its top on every open or close.
            listContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);
                cgContainer.alpha = 0.0f;

                imgBackground.DOFade(0.5f, TIME_SHOW_UP);
                cgContainer.DOFade(1.0f, TIME_SHOW_UP);
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(delegate () {
                    if(Controller != null)
                    {
                        // Loads data only after the open animation finishes; with no controller
                        // nothing is ever shown.
                        Controller.OnHandleUIEvent("RequestList_SLF3");
                    }
                });
                // Hidden until Response_SLF3 fills the rows and shows it again.
                content.gameObject.SetActive(false);
            }
            else
            {
                imgBackground.DOFade(0.0f, TIME_SHOW_UP);
                cgContainer.DOFade(0.0f, TIME_SHOW_UP);
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(delegate () {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }

        private void Response_SLF3(params object[] param)
        {
            // The cast works only when the array handed in is itself a Slot5History[].
            Slot5History[] histories = (Slot5History[])param;


            // Hides every child, template included, before refilling.
            for (int i = 0; i < listContent.childCount; i++)
            {
                listContent.GetChild(i).gameObject.SetActive(false);
            }

            foreach (Slot5History history in histories)
            {
                GameObject itemNew = GetGameObjectItem();
                itemNew.GetComponent<PokemonItemHistoryScript>().SetData(history);
            }

            content.gameObject.SetActive(true);
        }
    }
}
