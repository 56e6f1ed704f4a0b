/*
 * Runs the title screen. Showing it starts the title BGM after one second. The start button fades
 * the BGM, readies the in-play screen, and over 0.3 s tweens the upper and lower groups to their
 * final Y while fading the background and button text; it then switches to play. SetReady runs the
 * reverse tweens back to the positions captured in Awake and switches to the title. The ads button
 * blocks clicks with a shield until the ad result callback closes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.Advertisements;

public class ContentsControllerTitle : ContentsControllerBase
{
	/// <summary>
	/// One duration is shared by every transition tween and by the wait that follows each set of
	/// tweens.
	/// </summary>
	private const float TransitionTimeInS = 0.3f;
	public GameObject UpperGroupBase;
	public float UpperGroupFinalY;
	public GameObject LowerGroupBase;
	public float LowerGroupFinalY;

	public UnityEngine.UI.Image BackgroundImage;
	public StartButtonAnimator StartButtonAnimator;
	public UnityEngine.UI.Image StartButtonTextImage;

	private Vector3 startUpperGroupPos;
	private Vector3 startLowerGroupPos;

	private Vector3 finalUpperGroupPos;
	private Vector3 finalLowerGroupPos;

	private SimpleClickShield clickShieldByViewingAds;

	void Awake()
	{
		// Captures the layout's starting positions before any tween moves them. The final
		// positions keep x and z and replace only y.
		startUpperGroupPos = UpperGroupBase.transform.localPosition;
		finalUpperGroupPos = startUpperGroupPos;
		finalUpperGroupPos.y = UpperGroupFinalY;

		startLowerGroupPos = LowerGroupBase.transform.localPosition;
		finalLowerGroupPos = startLowerGroupPos;
		finalLowerGroupPos.y = LowerGroupFinalY;
	}

	public override void SetShow(bool isShown)
	{
		base.SetShow(isShown);

		if (isShown)
		{
			StartCoroutine(MakeTitleBgm());
		}
	}

	private IEnumerator MakeTitleBgm()
	{
		yield return new WaitForSeconds(1f);

		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.BgmTitle);
	}

	public void OnButtonClicked_Record()
	{
		SimpleMessage.ShowWarning("Record: Not Implemented");
	}
	public void OnButtonClicked_Gift()
	{
		SimpleMessage.ShowWarning("Gift: Not Implemented");
	}
	public void OnButtonClicked_ToggleSound()
	{
		SimpleMessage.ShowWarning("ToggleSound: Not Implemented");
	}
	public void OnButtonClicked_ToggleAds()
	{
		// The shield is kept in a field so that AdShowResultHandler can close it when the ad
		// finishes.
		clickShieldByViewingAds = SimpleClickShield.ShowDialog();
		GameInstance.Instance.GlobalObjects.UnityAds.ShowAd(AdShowResultHandler);
	}

	private void AdShowResultHandler(ShowResult result)
	{
		UnityEngine.Debug.Log("AdShowResult: " + result.ToString());

		if (clickShieldByViewingAds != null)
		{
			clickShieldByViewingAds.Close();
		}
	}
	public void OnButtonClicked_Help()
	{
		SimpleMessage.ShowWarning("Help: Not Implemented");
	}
	public void OnButtonClicked_Start()
	{
		GameInstance.Instance.GlobalObjects.Sound.FadeOutBgm(0.5f);
		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.UiStartButton);
		StartCoroutine(GameStartingCoroutine());
	}

	private IEnumerator GameStartingCoroutine()
	{
		// The in-play contents are activated first so they are already visible behind the fading
		// title; the actual switch happens after the tween wait.
		GameInstance.Instance.uiManager.Contents.SetCanvasReady(ContentsManager.MainContentsType.InPlayScene);
		HOTween.To(this.UpperGroupBase.transform, TransitionTimeInS, new TweenParms().Prop("localPosition", this.finalUpperGroupPos).Ease(EaseType.Linear));
		HOTween.To(this.LowerGroupBase.transform, TransitionTimeInS, new TweenParms().Prop("localPosition", this.finalLowerGroupPos).Ease(EaseType.Linear));
		HOTween.To(this.BackgroundImage, TransitionTimeInS, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear));
		HOTween.To(this.StartButtonTextImage, TransitionTimeInS, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear));
		StartButtonAnimator.StartStartingAnimation(TransitionTimeInS);

		// Waiting for the tween duration lets the outgoing animation finish before SwitchCanvas
		// hides this screen.
		yield return new WaitForSeconds(TransitionTimeInS);
		GameInstance.Instance.uiManager.Contents.SwitchCanvas(ContentsManager.MainContentsType.InPlayScene);

		yield return 0;
	}

	public override void SetReady()
	{
		base.SetReady();
		StartCoroutine(ShowAgainCoroutine());
	}
	private IEnumerator ShowAgainCoroutine()
	{
		HOTween.To(this.UpperGroupBase.transform, TransitionTimeInS, new TweenParms().Prop("localPosition", this.startUpperGroupPos).Ease(EaseType.Linear));
		HOTween.To(this.LowerGroupBase.transform, TransitionTimeInS, new TweenParms().Prop("localPosition", this.startLowerGroupPos).Ease(EaseType.Linear));
		HOTween.To(this.BackgroundImage, TransitionTimeInS, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)).Ease(EaseType.Linear));
		HOTween.To(this.StartButtonTextImage, TransitionTimeInS, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)).Ease(EaseType.Linear));
		// Unlike the outgoing transition, this one also tweens the start button animator's target
		// image back to opaque.
		HOTween.To(this.StartButtonAnimator.TargetImage, TransitionTimeInS, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)).Ease(EaseType.Linear));

		yield return new WaitForSeconds(TransitionTimeInS);
		GameInstance.Instance.uiManager.Contents.SwitchCanvas(ContentsManager.MainContentsType.TitleScene);
		yield return 0;
	}
}
