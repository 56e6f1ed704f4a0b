/*
 * Green apple pickup spawned at a random playground location, which idles on a one-frame looping
 * animation until the player hits it or its lifetime runs out. Create instantiates the template,
 * positions it and calls ActivateTrap, which sets Waiting and starts the scaled-in animation. Both
 * exit paths go through StartDisappearingByHit, which marks the apple Leaving, then fades it and
 * destroys it.
 */
using UnityEngine;
using Holoville.HOTween;

public class TrapItemGreenApple : TrapBaseMovable
{
	public enum Status
	{
		Waiting,
		Leaving,
		
		None
	}
	
	int[] AnimWaiting = new int[]{ 0 };
	
	public override TrapType TrapType { get { return TrapType.ItemGreenApple; }}
	
	public Status CurrentStatus = Status.None;
	
	
	public override bool IsItem ()
	{
		return true;
	}	
	public override bool IsEnemy ()
	{
		return false;
	}	
	
	
	
	
	public static TrapItemGreenApple Create()
	{
		TrapItemGreenApple obj = CommonProcedure.CreateInstanceUnder<TrapItemGreenApple>(
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.ItemGreenApple),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapItemGreenApple
		);
		obj.gameObject.SetActive(true);
		obj.transform.position = GameInstance.Instance.uiManager.InPlayController.FindRandomLocationInPlayGround();
		obj.ActivateTrap();
		
		return obj;
	}
	
	void ActivateTrap()
	{
		CurrentStatus = Status.Waiting;
		StartScaledInAnimation();
		AnimController.StartAnimation(AnimWaiting, -1, true);
	}
	
	protected override void UpdateChild ()
	{
		// Unlike a non-reward gem, the apple always expires; the Leaving check keeps the fade from
		// being restarted on each frame after a timeout.
		if(IsLifeTimeOut () && CurrentStatus != Status.Leaving){
			StartDisappearingByHit();
		}
	}
	
	public override void HitByPlayer ()
	{
		base.HitByPlayer ();
		StartDisappearingByHit();
	}
	public void StartDisappearingByHit()
	{
		CurrentStatus = Status.Leaving;
		// A 0.2-second ease-in fade of the image colour to transparent, followed by destroying the
		// game object.
		HOTween.To(AnimController.TargetImage, 0.2f,
			new TweenParms().Prop("color",new Color(0,0,0,0)).Ease (EaseType.EaseInQuad) .OnComplete(() =>{
				Destroy(gameObject);
			})
		);
	}
	
}
