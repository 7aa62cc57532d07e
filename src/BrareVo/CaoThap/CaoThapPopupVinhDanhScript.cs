/*
 * Shows a ranked list popup that is filled from a pool of item objects. On start it hides the
 * first child of the list as a template, clones it twenty times and registers the response
 * handler. Opening the popup fades and scales it in, then asks the controller for the list once
 * the animation ends. Each response hides every list child and hands one pooled item to each
 * record.
 */
namespace BrareVo.CaoThap {
    using System.Collections.Generic;
    using UnityEngine;
    using CoreBase;
    using Interface;
    using UnityEngine.UI;
    using DG.Tweening;

    public class CaoThapPopupVinhDanhScript : ViewScript {
	[SerializeField] private Button btnClose;
	[SerializeField] private Transform background;
	[SerializeField] private Transform container;
	[SerializeField] private Transform listContent;
	private float TIME_SHOW_UP = 0.35f;
	private CanvasGroup cgContainer;
	private Image imgBackground;
	private GameObject itemTemp;
	List<GameObject> itemPools = new List<GameObject>();
	protected override IController CreateController() {
	    return new PopupVinhDanhController(this, "CAO_THAP");
	}
	protected override void InitGameScriptInStart() {
	    base.InitGameScriptInStart();
	    AddButtonListener();
	    container.localScale = Vector3.zero;
	    cgContainer = container.GetComponent<CanvasGroup>();
	    imgBackground = background.GetComponent<Image>();
	    // The template stays under listContent, so the clearing loop in the response handler also
	    // hides it, and the pool never hands it out.
	    itemTemp = listContent.GetChild(0).gameObject;
	    itemTemp.SetActive(false);
	    for(int i=0;i<20;i++) {
		var item = GameObject.Instantiate(itemTemp,listContent);
		itemPools.Add(item);
	    }
	    RegisterUpdateEvent(Response_ListSLT4);
	}
	/// <summary>
	/// Returns the first inactive pooled item after activating it. When every item is active, a new
	/// clone is added, so the pool only grows.
	/// </summary>
	GameObject GetGameObjectItem() {
	    foreach(var child in itemPools) {
		if(!child.activeSelf) {
		    child.SetActive(true);
		    return child;
		}
	    }
	    var itemClone = GameObject.Instantiate(itemTemp,listContent);
	    itemPools.Add(itemClone);
	    itemClone.SetActive(true);
	    return itemClone;
	}
	private void AddButtonListener() {
	    if (btnClose) {
		btnClose.onClick.AddListener(BtnCloseClicked);
	    }
	}
	void BtnCloseClicked() {
	    Show(false);
	}
	void Response_ListSLT4(params object[] param) {
	    GameProtocol.SLT.TopGame[] _listSLT = (GameProtocol.SLT.TopGame[]) (object) param;
	    // Items from an earlier response are hidden before refilling. Record i then gets an item
	    // along with its index i.
	    for(int i=0;i<listContent.childCount;i++) {
		listContent.GetChild(i).gameObject.SetActive(false);
	    }
	    for(int i=0;i<_listSLT.Length;i++) {
		var _item = GetGameObjectItem();
		_item.GetComponent<ItemVinhDanhScript>().SetData(_listSLT[i],i);
	    }
	}
	public void Show(bool show) {
	    // Stopping running tweens keeps a pending close OnComplete from deactivating a popup that
	    // was reopened meanwhile.
	    imgBackground.DOKill();
	    cgContainer.DOKill();
	    container.DOKill();
	    if (show) {
		background.gameObject.SetActive(true);
		container.gameObject.SetActive(true);
		cgContainer.alpha = 0;
		imgBackground.DOFade(0.5f, TIME_SHOW_UP);
		cgContainer.DOFade(1f, TIME_SHOW_UP);
		// The list request is sent only after the open animation finishes.
		container.DOScale(Vector3.one, TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() => {
		    if (Controller != null) {
			Controller.OnHandleUIEvent("RequestList_SLT4");
		    }
		});

		return;
	    }
	    imgBackground.DOFade(0, TIME_SHOW_UP);
	    cgContainer.DOFade(0, TIME_SHOW_UP);
	    container.DOScale(Vector3.zero, TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() => {
		background.gameObject.SetActive(false);
		container.gameObject.SetActive(false);
	    });
	}
    }
}
