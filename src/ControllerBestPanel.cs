/*
 * Writes the run's new record time, formatted by PlayerController, into the owner's best-record
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerBestPanel : MonoBehaviour
{
    public LayerNormalGameOver Owner;

    public Text MyRecordText;

    public void UpdateContents()
    {
        this.MyRecordText.text
            = PlayerController.ConvertPlayingTimeToString(Owner.displayRecord.NewRecord);
    }
}
