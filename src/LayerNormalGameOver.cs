/*
 * Shows the game-over dialog. Create pushes the registered template onto the WindowStack, stores
 * the record, shows exactly one of its two panels according to IsBestRecord and fills it, then
 * shows each continue button only while its condition holds. Each continue handler checks its
 * condition again, sets Result and closes, so the closed handler reads Result to learn how the
 * dialog ended. The conditions read the account's gem count and the player controller's continue
 * flags through GameInstance.Instance.
 */
using UnityEngine;

// The game-over dialog: the record (the best panel or the normal one) and the ways on:
// back to the title (close), continue by gem, continue by ads.
public class LayerNormalGameOver : UiDialog
{
    public static string PREFAB_Path = "Dialog/LayerNormalGameOver";

    public class Record
    {
        public double NewRecord;
        public bool IsBestRecord;
        public double OldBestRecord;
        public int StartingSkull;
        public int EndSkull;
    }

    public enum CloseResult
    {
        Normal,
        ContinueByAds,
        ContinueByGem,
    }

    public Record displayRecord;
    public CloseResult Result = CloseResult.Normal;

    public ControllerBestPanel BestPanel;
    public ControllerNormalPanel NormalPanel;

    public GameObject ContinueByGemButton;
    public GameObject ContinueByAdsButton;

    public static LayerNormalGameOver Create(Record record)
    {
        // The as cast gives null if the pushed window is not a LayerNormalGameOver, and Create
        // then returns null without touching anything.
        LayerNormalGameOver dialog = GameInstance.Instance.uiManager.WindowStack.Push(PREFAB_Path) as LayerNormalGameOver;
        if (dialog == null)
        {
            return null;
        }

        dialog.displayRecord = record;
        // Result starts at Normal, so closing through the plain close button reports Normal.
        dialog.Result = CloseResult.Normal;

        CommonProcedure.SetActive(dialog.BestPanel.gameObject, record.IsBestRecord);
        CommonProcedure.SetActive(dialog.NormalPanel.gameObject, !record.IsBestRecord);
        if (record.IsBestRecord)
        {
            dialog.BestPanel.UpdateContents();
        }
        else
        {
            dialog.NormalPanel.UpdateContents();
        }

        dialog.UpdateContinueButtons();

        return dialog;
    }

    // at least RequiredGemToContinue gems, and not continued by gem already in this game
    public bool CanContinueByGem
    {
        get
        {
            if (GameInstance.Instance.Account.GetGemCount() < SharedConstants.RequiredGemToContinue)
            {
                return false;
            }

            return !GameInstance.Instance.uiManager.InPlayController.playerController.IsContinuedByGem;
        }
    }

    // not continued by ads already in this game
    public bool CanContinueByAds
    {
        get
        {
            return !GameInstance.Instance.uiManager.InPlayController.playerController.IsContinuedByAds;
        }
    }

    private void UpdateContinueButtons()
    {
        if (ContinueByGemButton != null)
        {
            CommonProcedure.SetActive(ContinueByGemButton, CanContinueByGem);
        }
        if (ContinueByAdsButton != null)
        {
            CommonProcedure.SetActive(ContinueByAdsButton, CanContinueByAds);
        }
    }

    public void OnButtonClicked_ContinueByGem()
    {
        // The condition is checked again here, so a click while it is false does nothing.
        if (!CanContinueByGem)
        {
            return;
        }

        Result = CloseResult.ContinueByGem;
        Close();
    }

    public void OnButtonClicked_ContinueByAds()
    {
        if (!CanContinueByAds)
        {
            return;
        }

        Result = CloseResult.ContinueByAds;
        Close();
    }
}
