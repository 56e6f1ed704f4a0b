/*
 * Each frame refreshes a label with the player's playing time, formatted by
 * PlayerController.ConvertPlayingTimeToString and pushed through a TextUpdator.
 */
using UnityEngine;

public class PlayTimeUpdator : MonoBehaviour
{
	public UnityEngine.UI.Text PlayTimeText;

	private TextUpdator<string> playTimeTextUpdator;

	void Start()
	{
		playTimeTextUpdator = TextUpdator<string>.Create(this.PlayTimeText, string.Empty, GetPlayTime, "{0}");
	}

	void Update()
	{
		playTimeTextUpdator.Update();
	}

	public static string GetPlayTime()
	{
		return PlayerController.ConvertPlayingTimeToString(GameInstance.Instance.uiManager.InPlayController.playerController.GetPlayingTimeInS());
	}
}
