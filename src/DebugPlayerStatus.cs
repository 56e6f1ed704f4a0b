/*
 * Each frame rebuilds a debug label. It shows the stage level with the elapsed time against the
 * time to the next level, the current and maximum trap counts, and every entry of the player's
 * status stack with its remaining time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugPlayerStatus : MonoBehaviour
{
	public UnityEngine.UI.Text TargetText;

	private System.Text.StringBuilder builder = new System.Text.StringBuilder();
	
	void Update()
	{
		PlayerController player = GameInstance.Instance.uiManager.InPlayController.playerController;
		Stack<PlayerStatusBase> bufStatusStack = player.StatusController.Debug_GetStatusStack();
		// Stack.ToArray puts the top first, so iterating from the end prints the bottom of the
		// stack first, numbered from 01.
		PlayerStatusBase[] statuses = bufStatusStack.ToArray();

		builder.Remove(0, builder.Length);

		int stageLevel = GameInstance.Instance.uiManager.InPlayController.playerController.stageLevel;
		LvToMaxTrapSpec targetSpec = GameInstance.Instance.LvToMaxTraps.FindSpec(stageLevel);
		int maxTrapCount = GameInstance.Instance.uiManager.InPlayController.TrapContainer.CalculateMaxTrapCount(stageLevel);

		builder.AppendLine(string.Format("Stage Lv: {0} (time={1:0.00}/{2:0.00})", stageLevel, GameInstance.Instance.uiManager.InPlayController.playerController.elapsedInCurrentStageLv, targetSpec.TimeToNextLv));
		builder.AppendLine(string.Format("Stage Trap: {0} (cur/max = {1}/{2})", stageLevel, GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetCurrentTrapCount(), maxTrapCount));

		for (int i = statuses.Length - 1; i >= 0; i--)
		{
			// Normal and Dead show "oo" in place of a countdown. Every other status shows its
			// duration minus its elapsed seconds.
			builder.AppendLine(string.Format("[{0:00}] {1} {2}", statuses.Length - i, statuses[i].CurrentStatus.ToString(), (statuses[i].CurrentStatus == PlayerStatus.Normal || statuses[i].CurrentStatus == PlayerStatus.Dead) ? "oo" : string.Format("{0:0.00}", statuses[i].GetDuration() - statuses[i].statusElapsedInS)));
		}

		this.TargetText.text = builder.ToString();
	}
}
