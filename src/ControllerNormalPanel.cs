/*
 * Fills the game-over panel from the owner's displayRecord: run time, skull count, best time and
 * total gems.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerNormalPanel : MonoBehaviour
{
    public LayerNormalGameOver Owner;

    public Text MyRecordText;
    public Text SkullCountText;
    public Text BestRecordText;
    public Text GemCountText;

    public void UpdateContents()
    {
        var playTime = PlayerController.ConvertPlayingTimeToString(Owner.displayRecord.NewRecord);

        this.MyRecordText.text = playTime;
        this.SkullCountText.text = Owner.displayRecord.EndSkull.ToString();

        // When the run set a new best, the best and the run time are the same, so the string
        // already formatted is reused.
        if (Owner.displayRecord.IsBestRecord)
        {
            this.BestRecordText.text = playTime;
        }
        else
        {
            this.BestRecordText.text
                = PlayerController.ConvertPlayingTimeToString(Owner.displayRecord.OldBestRecord);
        }

        // Adds the gems stored in the account to those picked up in this run; for example, 40
        // stored and 3 collected shows "43".
        this.GemCountText.text = (GameInstance.Instance.Account.GetGemCount() +
            GameInstance.Instance.uiManager.InPlayController.playerController.GemAcquisitionCount).ToString();
    }
}
