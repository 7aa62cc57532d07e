/*
 * Shows a popup with statistics of past dice rolls; each roll is a byte array whose first three
 * entries are the dice faces, and a sum above 10 is treated as Tai (black dot) while 10 or below
 * is Xiu (white dot). Response_MBS4, registered as the update handler, keeps at most 24 rolls for
 * the two line charts (sums, and each die separately) and passes the whole list to the history
 * strip and the streak grid. Show(true) clears every view with an empty list, plays the open
 * animation and only then asks the controller for data with "RequestList_MBS4"; Show(false)
 * animates out and empties listTypes. listTypes gathers every chart item so the four toggles can
 * show or hide one series by its Type: 0 to 2 for the three dice, 3 for the sums.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreBase;
using System.Linq;
using GameProtocol;
using System;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiPopupSoiCauViewScript : ViewScript
    {
        [SerializeField] Button btnClose;
        [SerializeField] Transform background;
        [SerializeField] Transform container;
        [SerializeField] Transform content;

        [Header("Buttons")]
        [SerializeField] Button btnNext;
        [SerializeField] Button btnPrev;

        [Header("Soi Cau")]
        [SerializeField] Transform tfHistories;
        [SerializeField] Transform tfCau;
        [SerializeField] Sprite sprDotBlack;
        [SerializeField] Sprite sprDotWhite;
        [SerializeField] Text scTextTai;
        [SerializeField] Text scTextXiu;
        [SerializeField] Text scTextTai2;
        [SerializeField] Text scTextXiu2;

        [Header("Thong ke table 1")]
        [SerializeField] Transform tfThongKeContentTable;
        [SerializeField] GameObject tkDotBlackTemp;
        [SerializeField] GameObject tkDotWhiteTemp;
        [SerializeField] GameObject tkLineTemp;

        [Header("Thong ke table 2")]
        [SerializeField] Transform tfThongKeContentTable2;
        [SerializeField] GameObject tkXucSac1Temp;
        [SerializeField] GameObject tkXucSac2Temp;
        [SerializeField] GameObject tkXucSac3Temp;
        [SerializeField] GameObject tkLine1Temp;
        [SerializeField] GameObject tkLine2Temp;
        [SerializeField] GameObject tkLine3Temp;

        [SerializeField] Toggle togXX1;
        [SerializeField] Toggle togXX2;
        [SerializeField] Toggle togXX3;
        [SerializeField] Toggle togSum;

        [SerializeField] Sprite sprButtonSelected;
        [SerializeField] Sprite sprButtonUnSelected;

        bool selectXX1 = false, selectXX2 = false, selectXX3 = false;
        CanvasGroup cgContainer;
        Image imgBackground;
        /// <summary>
        /// Every line and dot made by DrawThongKeTable1 and DrawThongKeTable2, tagged with its
        /// series Type; the toggle handlers filter it, and Show(false) empties it.
        /// </summary>
        List<TypeXucXacThongKe> listTypes;

        /// <summary>
        /// Duration in seconds of each fade and scale tween in Show.
        /// </summary>
        float TIME_SHOW_UP = 0.35f;

        protected override Interface.IController CreateController()
        {
            return new TrenDuoiPopupSoiCauController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            // Registers Response_MBS4 so each data reply redraws all four views.
            RegisterUpdateEvent(Response_MBS4);
            AddButtonListener();
            // The popup starts scaled to zero, so the first Show(true) grows it from nothing.
            container.localScale = Vector3.zero;
            cgContainer = container.GetComponent<CanvasGroup>();
            imgBackground = background.GetComponent<Image>();
            listTypes = new List<TypeXucXacThongKe>();
            // Drawing with an empty list removes any active chart items and hides every history
            // and streak cell, leaving a blank popup until data arrives.
            var _data = new List<byte[]>();
            DrawThongKeTable1(_data);
            DrawThongKeTable2(_data);
            DrawHistory(_data);
            DrawCau(_data);
        }
        void AddButtonListener()
        {
            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
            if (btnNext)
            {
                btnNext.onClick.AddListener(BtnNextClicked);
            }
            if (btnPrev)
            {
                btnPrev.onClick.AddListener(BtnPrevClicked);
            }
            if (togXX1)
            {
                togXX1.onValueChanged.AddListener(TogXX1Clicked);
            }
            if (togXX2)
            {
                togXX2.onValueChanged.AddListener(TogXX2Clicked);
            }
            if (togXX3)
            {
                togXX3.onValueChanged.AddListener(TogXX3Clicked);
            }
            if (togSum)
            {
                togSum.onValueChanged.AddListener(TogSumClicked);
            }
        }
        /// <summary>
        /// Turning a toggle back on fires its onValueChanged handler, which reactivates that
        /// series. The next opening then starts with every toggle on, matching newly drawn items,
        /// which are always created active.
        /// </summary>
        void BtnCloseClicked()
        {
            if (!togXX1.isOn)
            {
                togXX1.isOn = true;
            }
            if (!togXX2.isOn)
            {
                togXX2.isOn = true;
            }
            if (!togXX3.isOn)
            {
                togXX3.isOn = true;
            }
            if (!togSum.isOn)
            {
                togSum.isOn = true;
            }
            Show(false);
        }
        /// <summary>
        /// Slides content 840 units left to show the second page and highlights btnNext.
        /// </summary>
        void BtnNextClicked()
        {
            ButtonState(true);
            var pos = content.transform.DOLocalMove(new Vector3(-840, 0), 0.3f);
        }
        /// <summary>
        /// With isSoiCau true, btnNext gets the selected sprite and btnPrev the unselected one;
        /// false swaps them, so only one page button looks selected.
        /// </summary>
        void ButtonState(bool isSoiCau)
        {
            btnNext.GetComponent<Image>().sprite = isSoiCau ? sprButtonSelected : sprButtonUnSelected;
            btnPrev.GetComponent<Image>().sprite = isSoiCau ? sprButtonUnSelected : sprButtonSelected;
        }
        /// <summary>
        /// Slides content back to the origin, the first page, and highlights btnPrev.
        /// </summary>
        void BtnPrevClicked()
        {
            ButtonState(false);
            var pos = content.transform.DOLocalMove(Vector3.zero, 0.3f);
        }
        /// <summary>
        /// Shows or hides every line and dot of the first die's series (Type 0). The next three
        /// handlers do the same for Type 1, Type 2 and Type 3, the sums chart.
        /// </summary>
        void TogXX1Clicked(bool isSelect)
        {
            // Where is lazy, so Count() and the foreach each walk listTypes again; with no match
            // nothing changes.
            var items = listTypes.Where(t => t.Type == 0);
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    item.gameObject.SetActive(isSelect);
                }
            }
        }
        void TogXX2Clicked(bool isSelect)
        {
            var items = listTypes.Where(t => t.Type == 1);
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    item.gameObject.SetActive(isSelect);
                }
            }
        }
        void TogXX3Clicked(bool isSelect)
        {
            var items = listTypes.Where(t => t.Type == 2);
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    item.gameObject.SetActive(isSelect);
                }
            }
        }
        void TogSumClicked(bool isSelect)
        {
            var items = listTypes.Where(t => t.Type == 3);
            if (items != null && items.Count() > 0)
            {
                foreach (var item in items)
                {
                    item.gameObject.SetActive(isSelect);
                }
            }
        }
        /// <summary>
        /// Running tweens on the three animated objects are killed first, so quick open and close
        /// calls don't fight over alpha and scale.
        /// </summary>
        public void Show(bool show)
        {
            imgBackground.DOKill();
            cgContainer.DOKill();
            container.DOKill();
            if (show)
            {
                // Opening always returns to the first page and clears the views, so data from an
                // earlier opening never shows before the new reply.
                ButtonState(false);
                content.localPosition = new Vector3(0f, 0f, 0f);
                var _data = new List<byte[]>();
                DrawThongKeTable1(_data);
                DrawThongKeTable2(_data);
                DrawHistory(_data);
                DrawCau(_data);
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);
                cgContainer.alpha = 0;
                imgBackground.DOFade(0.5f, TIME_SHOW_UP);
                cgContainer.DOFade(1, TIME_SHOW_UP);
                // The data request is sent only after the OutBack scale-in completes; the reply
                // arrives through Response_MBS4.
                container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    if (Controller != null)
                    {
                        Controller.OnHandleUIEvent("RequestList_MBS4");
                    }
                });
            }
            else
            {
                imgBackground.DOFade(0f, TIME_SHOW_UP);
                cgContainer.DOFade(0f, TIME_SHOW_UP);
                // Forgets the chart items on close; the items themselves stay in the hierarchy
                // until the next draw destroys them.
                listTypes.Clear();
                // Both objects are deactivated only after the InBack shrink finishes, so the
                // closing animation stays visible.
                container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
        /// <summary>
        /// Plots the sum of each roll as a line chart, one column per roll and one row step per sum
        /// from 3 to 18. Example: with a width of 460 and a height of 300, a roll of 4+5+2=11 at
        /// index 2 sits at (40, 160). Lines are created before dots, so the dots, as later
        /// siblings, draw on top.
        /// </summary>
        void DrawThongKeTable1(List<byte[]> data)
        {
            // Only active children are removed, so inactive objects under this transform survive
            // each redraw, while every drawn item, which is activated on creation, is cleared.
            foreach (Transform item in tfThongKeContentTable.transform)
            {
                if (item.gameObject.activeSelf)
                    Destroy(item.gameObject);
            }
            float w = tfThongKeContentTable.GetComponent<RectTransform>().sizeDelta.x;
            float h = tfThongKeContentTable.GetComponent<RectTransform>().sizeDelta.y;
            // 23 column widths for up to 24 rolls, so index 23 lands on the right edge; 15 row
            // heights span sums 3 through 18.
            float itemW = w / 23f;
            float itemH = h / 15f;
            List<Vector2> listPos = new List<Vector2>();
            for (int i = 0; i < data.Count; i++)
            {
                int total = (data[i][0] + data[i][1] + data[i][2]);
                var p = new Vector2(itemW * i, (total - 3) * itemH);
                listPos.Add(p);
                // Each segment starts at the previous point, is stretched to the distance between
                // the two points and rotated by the angle of their difference, so it joins the
                // pair.
                if (i > 0)
                {
                    Vector2 p1 = listPos[i - 1];
                    Vector2 p2 = listPos[i];
                    Vector2 dir = p2 - p1;
                    float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                    var dist = Vector2.Distance(p1, p2);
                    var itemLine = Instantiate(tkLineTemp, tfThongKeContentTable);
                    itemLine.SetActive(true);
                    // Type 3 ties this chart's lines and dots to togSum.
                    itemLine.GetComponent<TypeXucXacThongKe>().Type = 3;
                    listTypes.Add(itemLine.GetComponent<TypeXucXacThongKe>());
                    var itemLineRt = itemLine.GetComponent<RectTransform>();
                    var rtSizeDela = itemLineRt.sizeDelta;
                    rtSizeDela.x = dist;
                    itemLineRt.sizeDelta = rtSizeDela;
                    itemLineRt.transform.Rotate(new Vector3(0, 0, angle));
                    itemLineRt.anchoredPosition = p1;
                }
            }
            for (int i = 0; i < data.Count; i++)
            {
                int total = (data[i][0] + data[i][1] + data[i][2]);
                // Sums above 10 use the black dot template and 10 or below the white one; the
                // first child's Text shows the sum.
                var item = Instantiate(total > 10 ? tkDotBlackTemp : tkDotWhiteTemp, tfThongKeContentTable);
                item.SetActive(true);
                item.GetComponent<TypeXucXacThongKe>().Type = 3;
                listTypes.Add(item.GetComponent<TypeXucXacThongKe>());
                var itemRt = item.GetComponent<RectTransform>();
                itemRt.anchoredPosition = listPos[i];
                item.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}", total);
            }
        }
        /// <summary>
        /// Plots each of the three dice as its own line chart in one shared area, with five row
        /// steps covering faces 1 to 6. Example: with a height of 250, a face of 4 sits at (4-1)*50
        /// = 150 and a face of 6 at the top edge. Index j picks both the template and the Type, so
        /// togXX1, togXX2 and togXX3 each control one die.
        /// </summary>
        void DrawThongKeTable2(List<byte[]> data)
        {
            foreach (Transform item in tfThongKeContentTable2.transform)
            {
                if (item.gameObject.activeSelf)
                    Destroy(item.gameObject);
            }
            float w = tfThongKeContentTable2.GetComponent<RectTransform>().sizeDelta.x;
            float h = tfThongKeContentTable2.GetComponent<RectTransform>().sizeDelta.y;
            float itemW = w / 23f;
            float itemH = h / 5f;
            List<Vector2[]> listPos = new List<Vector2[]>();
            for (int i = 0; i < data.Count; i++)
            {
                // A new array per roll holds its three points; the lines for roll i connect to
                // roll i-1's point at the same die index.
                Vector2[] temp = { Vector2.zero, Vector2.zero, Vector2.zero };
                listPos.Add(temp);
                for (int j = 0; j < 3; j++)
                {
                    listPos[i][j] = new Vector2(itemW * i, (data[i][j] - 1) * itemH);
                    if (i > 0)
                    {
                        Vector2 p1 = listPos[i - 1][j];
                        Vector2 p2 = listPos[i][j];
                        Vector2 dir = p2 - p1;
                        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                        var dist = Vector2.Distance(p1, p2);
                        GameObject itemTemp = tkLine1Temp;
                        if (j == 1)
                            itemTemp = tkLine2Temp;
                        else if (j == 2)
                            itemTemp = tkLine3Temp;
                        var itemLine = Instantiate(itemTemp, tfThongKeContentTable2);
                        itemLine.SetActive(true);
                        itemLine.GetComponent<TypeXucXacThongKe>().Type = j;
                        listTypes.Add(itemLine.GetComponent<TypeXucXacThongKe>());
                        var itemLineRt = itemLine.GetComponent<RectTransform>();
                        var rtSizeDela = itemLineRt.sizeDelta;
                        rtSizeDela.x = dist;
                        itemLineRt.sizeDelta = rtSizeDela;
                        itemLineRt.transform.Rotate(new Vector3(0, 0, angle));
                        itemLineRt.anchoredPosition = p1;
                    }
                }
            }
            // Dots are made in a second pass so they draw over every line.
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    GameObject itemTemp = tkXucSac1Temp;
                    if (j == 1)
                        itemTemp = tkXucSac2Temp;
                    else if (j == 2)
                        itemTemp = tkXucSac3Temp;
                    var item = Instantiate(itemTemp, tfThongKeContentTable2);
                    item.GetComponent<TypeXucXacThongKe>().Type = j;
                    listTypes.Add(item.GetComponent<TypeXucXacThongKe>());
                    item.SetActive(true);
                    var itemRt = item.GetComponent<RectTransform>();
                    itemRt.anchoredPosition = listPos[i][j];
                    item.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}", data[i][j]);
                }
            }
        }

        /// <summary>
        /// Fills the tfHistories cells in order from a reversed copy of the given list, leaving the
        /// caller's list untouched, and hides cells past the data. Only shown results are counted,
        /// so with 30 rolls and 20 cells the two counters add up to 20.
        /// </summary>
        void DrawHistory(List<byte[]> _data)
        {
            var data = new List<byte[]>();
            for (int j = 0; j < _data.Count; j++)
            {
                data.Add(_data[j]);
            }
            data.Reverse();
            int counterXiu = 0;
            int counterTai = 0;
            for (int i = 0; i < tfHistories.childCount; i++)
            {
                if (i < data.Count)
                {
                    var total = data[i][0] + data[i][1] + data[i][2];
                    if (total > 10)
                        counterTai++;
                    else
                        counterXiu++;
                    tfHistories.GetChild(i).GetComponent<Image>().enabled = true;
                    // Tai sums get a black dot with white text, Xiu sums a white dot with black
                    // text.
                    tfHistories.GetChild(i).GetComponent<Image>().sprite = total > 10 ? sprDotBlack : sprDotWhite;
                    tfHistories.GetChild(i).GetChild(0).gameObject.SetActive(true);
                    tfHistories.GetChild(i).GetChild(0).GetComponent<Text>().text = string.Empty + total;
                    tfHistories.GetChild(i).GetChild(0).GetComponent<Text>().color = total > 10 ? Color.white : Color.black;
                }
                else
                {
                    tfHistories.GetChild(i).GetComponent<Image>().enabled = false;
                    tfHistories.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            scTextTai2.text = string.Empty + counterTai;
            scTextXiu2.text = string.Empty + counterXiu;
        }
        /// <summary>
        /// Draws the streak grid from a reversed copy of the list. A new column starts whenever a
        /// result flips between above 10 and 10 or below, and a column holds at most six results,
        /// so later results of a longer streak are dropped and not counted. Example: totals 12, 14,
        /// 9, 8, 8, 13 in that order make columns [12, 14], [9, 8, 8] and [13].
        /// </summary>
        void DrawCau(List<byte[]> _data)
        {
            // An empty list hides every cell and returns early, which also keeps data[0] below
            // from being read on an empty list.
            if (_data.Count == 0)
            {
                for (int i = 0; i < tfCau.childCount; i++)
                {
                    var item1 = tfCau.GetChild(i);
                    item1.GetComponent<Image>().enabled = false;
                    item1.GetChild(0).gameObject.SetActive(false);
                }
                return;
            }
            int MAX_COl = 23;
            int MAX_ROW = 6;
            var data = new List<byte[]>();
            for (int j = 0; j < _data.Count; j++)
            {
                data.Add(_data[j]);
            }
            data.Reverse();
            List<List<int>> list = new List<List<int>>();
            list.Add(new List<int>());
            // The first column's side comes from the first result, so the first pass of the loop
            // never opens an extra column.
            bool isTai = (data[0][0] + data[0][1] + data[0][2]) > 10;
            var soiTai = 0;
            var soiXiu = 0;
            for (int i = 0; i < data.Count; i++)
            {
                int total = data[i][0] + data[i][1] + data[i][2];
                bool temp = total > 10;
                if (isTai != temp)
                {
                    isTai = temp;
                    list.Add(new List<int>());
                }
                if (list[list.Count - 1].Count < MAX_ROW)
                {
                    list[list.Count - 1].Add(total);
                    // Results are counted only while at most 23 columns exist, so the counters
                    // match the visible grid.
                    if (list.Count <= MAX_COl)
                    {
                        if (total > 10)
                            soiTai++;
                        else
                            soiXiu++;
                    }
                }
            }
            scTextTai.text = string.Empty + soiTai;
            scTextXiu.text = string.Empty + soiXiu;
            int count = list.Count;
            if (count > MAX_COl)
                count = MAX_COl;
            for (int i = 0; i < list.Count; i++)
            {
                // Each column is reversed before drawing, so its last-added result fills row 0.
                // Column i uses cells i*6 to i*6+5, and cells past tfCau's child count are
                // skipped, so columns beyond the grid are not drawn.
                list[i].Reverse();
                for (int j = 0; j < MAX_ROW; j++)
                {
                    var index = i * MAX_ROW + j;
                    if (index < tfCau.childCount)
                    {
                        var item = tfCau.GetChild(index);
                        if (j < list[i].Count)
                        {
                            item.GetComponent<Image>().enabled = true;
                            item.GetComponent<Image>().sprite = list[i][j] > 10 ? sprDotBlack : sprDotWhite;
                            item.GetChild(0).gameObject.SetActive(true);
                            item.GetChild(0).GetComponent<Text>().text = string.Empty + list[i][j];
                            item.GetChild(0).GetComponent<Text>().color = list[i][j] > 10 ? Color.white : Color.black;
                        }
                        else
                        {
                            item.GetComponent<Image>().enabled = false;
                            item.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Cells after the last column, which the loop above never reached, are hidden so a
            // shorter list leaves no older dots behind.
            for (int i = list.Count * MAX_ROW; i < tfCau.childCount; i++)
            {
                var item = tfCau.GetChild(i);
                item.GetComponent<Image>().enabled = false;
                item.GetChild(0).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// param[0] must be a List&lt;byte[]&gt; with at least three entries per array. It is
        /// reversed in place, so the sender's list changes too. The last min(24, Count) entries of
        /// the reversed list feed the two charts; for 30 rolls that is indices 6 to 29. DrawHistory
        /// and DrawCau get the whole list and reverse their own copies.
        /// </summary>
        void Response_MBS4(params object[] param)
        {
            var data = (List<byte[]>)param[0];
            data.Reverse();
            int maxItems = 24;
            if (data.Count < 24)
                maxItems = data.Count;
            var soiCauData = new List<byte[]>();
            for (int i = Mathf.Max(0, data.Count - maxItems); i < data.Count; i++)
            {
                soiCauData.Add(data[i]);
            }
            DrawThongKeTable1(soiCauData);
            DrawThongKeTable2(soiCauData);
            DrawHistory(data);
            DrawCau(data);
        }
    }
}
