/*
 * Shows the player's current life. When TextUpdator.Update returns true, it pops the label from
 * double scale back over 0.3 s and ignores further changes until that tween completes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class LifeTextUpdator : MonoBehaviour
{
	public UnityEngine.UI.Text LifeText;

	private TextUpdator<int> lifeTextUpdator;

	private bool isScaleAnimating = false;
	private Vector3 fromScale = new Vector3(2f, 2f, 1f);

	void Start()
	{
		// The life getter is bound in Start, so the in-play player controller must already exist
		// by then.
		lifeTextUpdator = TextUpdator<int>.Create(this.LifeText, 0, GameInstance.Instance.uiManager.InPlayController.playerController.GetCurrentLife, "{0}");
	}

	void Update()
	{
		if (lifeTextUpdator.Update())
		{
			if (this.isScaleAnimating == false)
			{
				this.isScaleAnimating = true;
				HOTween.From(LifeText.transform, 0.3f, new TweenParms().Prop("localScale", fromScale).OnComplete(delegate ()
				{
					this.isScaleAnimating = false;
				}));
			}
		}
	}
}
