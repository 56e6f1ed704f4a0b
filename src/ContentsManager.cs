/*
 * Keeps a list of screen controllers and shows only the one whose ContentsType matches the
 * requested screen, hiding the rest. Awake activates every controller's object, hides its
 * contents, and then switches to StartContents.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentsManager : MonoBehaviour
{
	public enum MainContentsType
	{
		TitleScene,
		InPlayScene,
		Invalid,
	}

	public List<ContentsControllerBase> ContentsControllers;
	public MainContentsType CurrentCanvas = MainContentsType.Invalid;
	public MainContentsType StartContents;

	void Awake()
	{
		for (int i = 0; i < this.ContentsControllers.Count; i++)
		{
			this.ContentsControllers[i].gameObject.SetActive(true);
			this.ContentsControllers[i].SetShow(false);
		}

		SwitchCanvas(this.StartContents);
	}

	public void SwitchCanvas(MainContentsType type)
	{
		// A request for the current screen is ignored. CurrentCanvas starts as Invalid, so the
		// first switch to a real screen always runs.
		if (this.CurrentCanvas == type)
		{
			return;
		}

		for (int i = 0; i < this.ContentsControllers.Count; i++)
		{
			ContentsControllerBase controller = this.ContentsControllers[i];
			if (controller.ContentsType == type)
			{
				controller.SetShow(true);
			}
			else
			{
				controller.SetShow(false);
			}
		}
		this.CurrentCanvas = type;
	}

	/// <summary>
	/// Prepares a screen without switching to it. It is skipped if that screen is already current,
	/// and CurrentCanvas is left unchanged.
	/// </summary>
	public void SetCanvasReady(MainContentsType type)
	{
		if (this.CurrentCanvas == type)
		{
			return;
		}

		for (int i = 0; i < this.ContentsControllers.Count; i++)
		{
			ContentsControllerBase controller = this.ContentsControllers[i];
			if (controller.ContentsType == type)
			{
				controller.SetReady();
			}
		}
	}
}
