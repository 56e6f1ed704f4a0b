/*
 * Gem pickup created from a template under the trap container, placed at a given or random
 * playground position, then started with a scaled-in animation and a looping one-frame idle
 * animation. Create sets whether the gem is a monster reward and calls ActivateTrap, which sets
 * CurrentStatus to Waiting. A player hit always removes the gem, and a monster-reward gem is also
 * removed when its lifetime runs out. Both paths go through StartDisappearingByHit, which marks it
 * Leaving and fades it out before destroying it.
 */
using UnityEngine;
using Holoville.HOTween;

public class TrapItemGem : TrapBaseMovable
{
	public enum Status
	{
		Waiting,
		Leaving,
		
		None
	}
	
	int[] AnimWaiting = new int[]{ 0 };
	
	public override TrapType TrapType { get { return TrapType.ItemGem; }}
	
	public Status CurrentStatus = Status.None;
	
	
	/// <summary>
	/// Set from the isMonsterReward argument of Create; when false the gem ignores its lifetime and
	/// leaves only when hit.
	/// </summary>
	bool _isSingleShotGem = false;
	public bool IsSingleShotGem {
		get {
			return _isSingleShotGem;
		}
		set {
			_isSingleShotGem = value;
		}
	}
	
	
	public override bool IsItem ()
	{
		return true;
	}	
	public override bool IsEnemy ()
	{
		return false;
	}	
	
	
	
	
	/// <summary>
	/// Uses a random playground location chosen by the in-play controller.
	/// </summary>
	public static TrapItemGem Create(bool isMonsterReward)
	{
		return Create(isMonsterReward, GameInstance.Instance.uiManager.InPlayController.FindRandomLocationInPlayGround());
	}
	public static TrapItemGem Create(bool isMonsterReward, Vector3 worldPos)
	{
		TrapItemGem obj = CommonProcedure.CreateInstanceUnder<TrapItemGem>(
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.ItemGem),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapItemGem
		);
		obj.gameObject.SetActive(true);
		obj.IsSingleShotGem = isMonsterReward;
		obj.transform.position = worldPos;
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
		// The Leaving check stops a timed-out gem from restarting the fade tween on every frame
		// while the first fade is still running.
		if(IsSingleShotGem && IsLifeTimeOut () && CurrentStatus != Status.Leaving){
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
		// Tweens the image colour to fully transparent black over 0.2 seconds with a quadratic
		// ease-in, and destroys the whole game object when the tween completes.
		HOTween.To(AnimController.TargetImage, 0.2f,
			new TweenParms().Prop("color",new Color(0,0,0,0)).Ease (EaseType.EaseInQuad) .OnComplete(() =>{
				Destroy(gameObject);
			})
		);
	}
	
}
