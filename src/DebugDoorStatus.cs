/*
 * Each frame writes the occupancy of every door as O or X into a text label, grouped into rows
 * labelled N, E, S and W.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugDoorStatus : MonoBehaviour {
	public UnityEngine.UI.Text TargetText;

	System.Text.StringBuilder builder = new System.Text.StringBuilder();
	/// <summary>
	/// Row sizes for the four sides in list order are 3, 2, 3 and 2 doors. A newline ends each row,
	/// and the next side label is appended only while sides remain.
	/// </summary>
	int[] steps = new int[] { 3, 2, 3, 2 };
	string[] stepChar = new string[] { "N", "E", "S", "W" };

	void Update ()
	{
		builder.Remove(0, builder.Length);
		var doorGroup = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
		int step = 0;
		int bufCount = 0;
		builder.Append("N: ");
		for (int i = 0; i < doorGroup.Doors.Count; i++)
		{
			bufCount++;
			Door door = doorGroup.Doors[i];
			if (door.IsOccupied)
			{
				builder.Append("O");
			}
			else
			{
				builder.Append("X");
			}


			if (bufCount >= this.steps[step])
			{
				builder.Append("\n");
				step++;
				bufCount = 0;
				if (step < this.steps.Length)
				{
					builder.Append(this.stepChar[step] + ": ");
				}
			}
		}

		this.TargetText.text = builder.ToString();
	}
}
