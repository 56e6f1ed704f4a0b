/*
 * Shows the account's gem count plus the gems picked up this run. When TextUpdator.Update returns
 * true, it plays a scale pop, and it starts no new pop while one is running.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GemAcquisitionTextUpdator : MonoBehaviour
{
	public UnityEngine.UI.Text GemCountText;

	private TextUpdator<int> gemCountTextUpdator;
	private bool isScaleAnimating = false;
	private Vector3 fromScale = new Vector3(2f, 2f, 1f);

	void Start()
	{
		gemCountTextUpdator = TextUpdator<int>.Create(this.GemCountText, -1, GetGemAcquisition, "{0}");
	}

	void Update()
	{
		if (gemCountTextUpdator.Update())
		{
			if (this.isScaleAnimating == false)
			{
				this.isScaleAnimating = true;
				// HOTween.From animates from scale 2 back to the current scale over 0.3 s.
				// OnComplete clears the flag so the next change can pop again.
				HOTween.From(GemCountText.transform, 0.3f, new TweenParms().Prop("localScale", fromScale).OnComplete(delegate ()
				{
					this.isScaleAnimating = false;
				}));
			}
		}
	}

	private int GetGemAcquisition()
	{
		return GameInstance.Instance.Account.GetGemCount() + GameInstance.Instance.uiManager.InPlayController.playerController.GemAcquisitionCount;
	}
}
