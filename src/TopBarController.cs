/*
 * Shows the account's skull count, gem count and best time in the top bar. Each text is refreshed
 * every frame through its own TextUpdator.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour
{
    public Text SkullText;
    public Text GemText;
    public Text BestText;

    private TextUpdator<int> skullTextUpdator;
    private TextUpdator<int> gemTextUpdator;
    private TextUpdator<string> bestTextUpdator;

    // Use this for initialization
    void Start()
    {
        // Seeding the counts with -1 makes the first Update write them. The best time starts as an
        // empty string, so it is written once the formatted record differs from that.
        skullTextUpdator = TextUpdator<int>.Create(SkullText, -1, GameInstance.Instance.Account.GetSkullCount, "{0}");
        gemTextUpdator = TextUpdator<int>.Create(GemText, -1, GameInstance.Instance.Account.GetGemCount, "{0}");
        bestTextUpdator = TextUpdator<string>.Create(BestText, string.Empty, GetBestRecord, "{0}");
    }

    // Update is called once per frame
    void Update()
    {
        skullTextUpdator.Update();
        gemTextUpdator.Update();
        bestTextUpdator.Update();
    }

    public void Debug_OnResetRecordClicked()
    {
        // Resets the account first and then saves, so the reset values replace the stored data.
        GameInstance.Instance.Account.InitializeForTest();
        GameInstance.Instance.Account.SaveToFile();
    }

    private string GetBestRecord()
    {
        return PlayerController.ConvertPlayingTimeToString(GameInstance.Instance.Account.GetBestRecord());
    }
}
