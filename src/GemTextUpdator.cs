/*
 * Each frame refreshes a label with the account's gem count through a TextUpdator bound to
 * Account.GetGemCount. Unlike the in-play gem label, it adds no run pickups and plays no scale
 * animation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GemTextUpdator : MonoBehaviour
{
	public UnityEngine.UI.Text GemCountText;

	private TextUpdator<int> gemCountTextUpdator;

	void Start()
	{
		gemCountTextUpdator = TextUpdator<int>.Create(this.GemCountText, -1, GameInstance.Instance.Account.GetGemCount, "{0}");
	}

	void Update()
	{
		gemCountTextUpdator.Update();
	}

	private int GetGemAcquisition()
	{
		return GameInstance.Instance.uiManager.InPlayController.playerController.GemAcquisitionCount;
	}
}
