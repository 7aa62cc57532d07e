using UnityEngine;
using UnityEngine.UI;
using GameProtocol.TCC;
using epic.common;

/// <summary>
/// Popup listing the table's past rounds (TCC3): session, time and the three dice of each round.
/// </summary>
public class BauCuaPopupHistory : PopupViewScript
{
    #region Variables

    [SerializeField]
    ObjectPool objectPool;

    [SerializeField]
    Sprite[] sprDices;

    private BauCuaController controller;

    #endregion

    #region Private region

    protected override Interface.IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
        objectPool.Init();
    }
    #endregion

    #region Event process
    public void Show(BauCuaController controller)
    {
        this.controller = controller;
        Show(Effect.NORMAL);
    }

    /// <summary>
    /// The rows are cleared before the request, so rows from an earlier opening don't remain.
    /// </summary>
    public override void OnStartShow()
    {
        base.OnStartShow();
        objectPool.Reset();
        if (controller != null)
        {
            controller.Request_HistoryTCC3();
        }
    }

    /// <summary>
    /// One row per round. A row has the texts "Session" and "Time" and the images "Dices/0".."Dices/2".
    /// </summary>
    public void OnResponse_Histories(TCC3_Response response)
    {
        objectPool.Reset();
        if (response.ErrorCode != 0 || response.Histories == null)
        {
            return;
        }
        foreach (TCCHistory history in response.Histories)
        {
            Transform row = objectPool.Get().transform;
            row.Find("Session").GetComponent<Text>().text = string.Format("#{0}", history.GameSession);
            row.Find("Time").GetComponent<Text>().text = history.CreateTime;
            for (int i = 0; i < 3; i++)
            {
                Transform tfDice = row.Find("Dices/" + i);
                tfDice.gameObject.SetActive(history.Dices != null && i < history.Dices.Length);
                if (tfDice.gameObject.activeSelf && history.Dices[i] < sprDices.Length)
                {
                    tfDice.GetComponent<Image>().sprite = sprDices[history.Dices[i]];
                }
            }
        }
    }

    #endregion
}
