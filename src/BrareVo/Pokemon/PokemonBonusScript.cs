/*
 * Runs a timed pick-a-ball bonus round. Show takes the prize values in order, resets every ball
 * and the labels, plays an intro effect and then reveals the board and starts a 20-second
 * countdown. Each click on an unopened ball opens it with the next value, whichever ball it is,
 * and adds that value to the total. Using the last pick or running out of time ends the round, and
 * Dismiss hides the screens and calls the finished callback once. No controller is created for
 * this view.
 */
using CoreBase;
using DG.Tweening;
using epic.common;
using Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonBonusScript : ViewScript {
        [SerializeField] Button btnBack;
        [SerializeField] Image backgroundColor;
        [SerializeField] Transform container;
        [SerializeField] Image imgEffect;
        [SerializeField] Transform btnBalls;

        [SerializeField] Sprite[] sprPokemons;
        [SerializeField] Text textTimeLeft;
        [SerializeField] Text textBallNumberLeft;
        [SerializeField] Text textTotalCash;
        Action cbFinished;
        Coroutine coroutineCountDown;
        int curNumber;
        long[] dataBonus;
        long cashOpen;
        protected override IController CreateController()
        {
            return null;
        }
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            for(int i=0; i< btnBalls.childCount; i ++)
            {
                Transform tfButton = btnBalls.GetChild(i);
                PokemonBall ball = tfButton.GetComponent<PokemonBall>();
                // The handler captures this ball's component once. Clicks are ignored after all
                // picks are used or when the ball is already open.
                tfButton.GetComponent<Button>().onClick.AddListener(() => {
                    if (curNumber >= dataBonus.Length) return;
                    if (ball.IsOpen) return; 
                    ball.Open(dataBonus[curNumber], null);
                    cashOpen += dataBonus[curNumber];
                    curNumber++;
                    textBallNumberLeft.text = string.Format("LƯỢT MỞ SỐ POKEBALL CÒN LẠI: " + (dataBonus.Length - curNumber));
                    textTotalCash.text = string.Format("Tổng nhận: {0}", Utils.formatNumber(cashOpen));
                    // After the last pick the result stays on screen for 1.5 s. The round closes
                    // automatically only when a finished callback was given.
                    if (curNumber == dataBonus.Length)
                    {
                        Utils.delayTime(this, 1.5f, () => {
                            if (cbFinished != null) Dismiss();
                        });
                    }
                });
            }
            AddButtonListener();
        }
        void AddButtonListener()
        {
            btnBack.onClick.AddListener(BtnBackClicked);
        }
        void BtnBackClicked() {
            Dismiss();
        }
        public void Show(long[] dataBonus, Action cbFinished = null)
        {
            this.dataBonus = dataBonus;
            this.cbFinished = cbFinished;
            backgroundColor.gameObject.SetActive(true);
            imgEffect.gameObject.SetActive(true);
            imgEffect.transform.localScale = Vector3.zero;
            container.gameObject.SetActive(false);
            // A countdown left over from an earlier round is stopped, so two timers do not write
            // the same label.
            if (coroutineCountDown != null) StopCoroutine(coroutineCountDown);
            imgEffect.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => {
                // The board appears and the timer starts 0.3 + 1.5 = 1.8 s after Show.
                Utils.delayTime(this, 1.5f, () => {
                    container.gameObject.SetActive(true);
                    coroutineCountDown = StartCoroutine(CountDown(20));
                });
            });
            textBallNumberLeft.text = "LƯỢT MỞ SỐ POKEBALL CÒN LẠI: " + dataBonus.Length;
            textTotalCash.text = string.Format("Tổng nhận: {0}", 0);
            curNumber = 0;
            cashOpen = 0;
            foreach(Transform tfButton in btnBalls)
                tfButton.GetComponent<PokemonBall>().Close();
        }
        void Dismiss()
        {
            container.gameObject.SetActive(false);
            backgroundColor.gameObject.SetActive(false);
            imgEffect.gameObject.SetActive(false);
            if(cbFinished != null)
            {
                cbFinished();
                // Clearing the callback means a later timeout or final-pick delay finds it null
                // and does nothing more.
                cbFinished = null;
            }
        }
        IEnumerator CountDown(int time)
        {
            textTimeLeft.text = string.Format("Thời gian còn lại: " + Utils.GetFormattedTime(time));
            while (time > 0)
            {
                time--;
                // Realtime waits keep the countdown running at normal speed even if the time scale
                // is changed.
                yield return new WaitForSecondsRealtime(1);
                textTimeLeft.text = string.Format("Thời gian còn lại: " + Utils.GetFormattedTime(time));
            }
            if (cbFinished != null)
            {
                // On timeout every remaining pick is used up and the total becomes the sum of all
                // values. For values {100, 200, 300} with only 100 opened, the label shows 600.
                curNumber = dataBonus.Length;
                cashOpen = 0;
                for (int i = 0; i < dataBonus.Length; i++)
                    cashOpen += dataBonus[i];    
                textTotalCash.text = string.Format("Tổng nhận: {0}", Utils.formatNumber(cashOpen));
                yield return new WaitForSecondsRealtime(1.5f);
                Dismiss();
            }
            yield return null;
        }
    }
}
