/*
 * Shows the remaining guard-mode time as seconds and hundredths, or an empty label when the player
 * is not guarding.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Holoville.HOTween.Core;

public class GuardModeCountDownUpdator : MonoBehaviour
{
	public UnityEngine.UI.Text TimeText;

	private TextUpdator<string> remainedTimeUpdator;

	void Start()
	{
		remainedTimeUpdator = TextUpdator<string>.Create(this.TimeText, string.Empty, GetTime, "{0}");
	}

	void Update()
	{
		remainedTimeUpdator.Update();
	}

	public string GetTime()
	{
		PlayerStatusController statusController = GameInstance.Instance.uiManager.InPlayController.playerController.StatusController;
		if (statusController.IsGuard == false)
		{
			return string.Empty;
		}

		float timeInS = statusController.GuardModeRemainedInS;
		TimeSpan totalTime = TimeSpan.FromSeconds(timeInS);
		// Example: 3.456 s gives 456 ms, which yields hundredths 45; the whole seconds come from
		// TotalSeconds, so the label reads "3:45".
		int hundredths = (int)(totalTime.Milliseconds / 10f);
		return string.Format("{0}:{1:00}", (int)totalTime.TotalSeconds, hundredths);
	}
}
