/*
 * Each frame lists the spawn probability of eight trap types for the player's current stage level.
 * A type with zero probability is shown as its name alone, in red.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugSpawnProbStatus : MonoBehaviour {
	public UnityEngine.UI.Text TargetText;

	private System.Text.StringBuilder builder = new System.Text.StringBuilder();
	
	void Update()
	{
		builder.Remove(0, builder.Length);

		int stageLevel = GameInstance.Instance.uiManager.InPlayController.playerController.stageLevel;
		LvToMaxTrapSpec targetSpec = GameInstance.Instance.LvToMaxTraps.FindSpec(stageLevel);

		builder.Append(GetString(targetSpec, TrapType.Rat));
		builder.Append(GetString(targetSpec, TrapType.Lion));
		builder.Append(GetString(targetSpec, TrapType.Goat));
		builder.Append(GetString(targetSpec, TrapType.Arrow));
		builder.Append(GetString(targetSpec, TrapType.Fire));
		builder.Append(GetString(targetSpec, TrapType.Skeleton));
		builder.Append(GetString(targetSpec, TrapType.Rabbit));
		builder.Append(GetString(targetSpec, TrapType.Ice));

		this.TargetText.text = builder.ToString();
	}

	private string GetString(LvToMaxTrapSpec spec, TrapType trapType)
	{
		// SpawnProb is indexed by the TrapType value. Because the int is formatted with 0.00, a
		// value of 25 appears as "25.00%".
		int prob = spec.SpawnProb[(int)trapType];
		if (prob == 0)
		{
			// Uses Unity rich-text colour tags, which render only if the Text component has rich
			// text enabled.
			return string.Format("<color=#ff0000>{0}</color>  ", trapType.ToString());
		}
		else
		{
			return string.Format("{0}:{1:0.00}%  ", trapType.ToString(), prob);
		}
	}
}
