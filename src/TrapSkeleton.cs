/*
 * A skeleton trap spawned at a random point in the play area with an 8-second life. Two coroutines
 * share CurrentStatus: MainCoroutine advances it from Entering to Moving to Leaving while
 * repeatedly steering toward the player, and StartAnimation watches for changes and starts the
 * matching frame sequence. It can hit the player only while Moving. Its sound is stopped when it
 * unregisters, finishes leaving or is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrapSkeleton : TrapBaseMovable
{
	public enum Status
	{
		Entering,
		Moving,
		Leaving,
		None,
	}
	#region inspector
	/// <summary>
	/// Sound handle created at the start of MainCoroutine.
	/// </summary>
	private AudioSource audio;

	// entering: 0,1,2,3,4
	// moving: 5,6
	// leaving: 4,3,2,1,0
	private int[] AnimEntering = new int[] { 0, 1, 2, 3, 4 };
	private int[] AnimMoving = new int[] { 5, 6 };
	private int[] AnimLeaving = new int[] { 4, 3, 2, 1, 0 };
	private float AnimEnteringIntervalInS = 0.1f;
	private float AnimMovingIntervalInS = 0.2f;
	#endregion

	public override TrapType TrapType
	{
		get { return TrapType.Skeleton; }
	}
	public override bool CanBeCollidedByPlayer
	{
		get
		{
			return (CurrentStatus == Status.Moving);
		}
	}
	public float runningSpeedInS = 6f;
	public Status CurrentStatus = Status.None;
	/// <summary>
	/// The last status the animation coroutine acted on. It starts at None, which differs from the
	/// first Entering status, so the entrance sequence starts on the first pass.
	/// </summary>
	private Status AnimationStatus = Status.None;

	public static TrapSkeleton Create()
	{
		TrapSkeleton ins = CommonProcedure.CreateInstanceUnder<TrapSkeleton>(GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Skeleton),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapSkeleton);

		ins.gameObject.SetActive(true);
		// The collider stays off during the entrance, and MainCoroutine enables it after 0.8 s.
		ins.SetEnableCollider(false);
		ins.transform.position = GameInstance.Instance.uiManager.InPlayController.FindRandomLocationInPlayGround();
		ins.LifeInS = 8f;
		ins.ActivateTrap();

		return ins;
	}

	private void ActivateTrap()
	{
		StartCoroutine(MainCoroutine());
		StartCoroutine(StartAnimation());
	}

	private IEnumerator MainCoroutine()
	{
		this.audio = GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapSkeleton);

		this.CurrentStatus = Status.Entering;
		yield return new WaitForSeconds(0.8f);

		// The collider is on for 0.3 s before Moving, but CanBeCollidedByPlayer stays false until
		// the status changes.
		SetEnableCollider(true);
		yield return new WaitForSeconds(0.3f);
		CurrentStatus = Status.Moving;

		while (true)
		{
			if (isHitByPlayer)
			{
				break;
			}
			// On timeout the skeleton stops and pauses 0.5 s before leaving. A player hit leaves
			// at once, because HitByPlayer has already stopped the movement.
			if (IsLifeTimeOut())
			{
				MoveController.Stop();
				yield return new WaitForSeconds(0.5f);
				break;
			}

			// Retargets the player's current position on each pass, so the chase trails a moving
			// player.
			MoveController.MoveTo(GameInstance.Instance.uiManager.InPlayController.playerController.transform.position, this.runningSpeedInS, false);

			int randomTime = GameInstance.Instance.GetRandom(4) + 3; // 0.3~0.6
			yield return new WaitForSeconds(randomTime / 10f);
		}

		// Unregistering before the leave animation removes the skeleton from the trap container
		// while its leaving frames still play.
		UnregisterMeFromTrapContainer();

		CurrentStatus = Status.Leaving;
		yield return new WaitForSeconds(0.6f);

		audio.Stop();

		Destroy(this.gameObject);
	}

	private IEnumerator StartAnimation()
	{
		// Polls every frame, and the loop ends only when the object is destroyed.
		while (true)
		{
			if (CurrentStatus != AnimationStatus)
			{
				AnimationStatus = CurrentStatus;
				switch (AnimationStatus)
				{
					case Status.Entering:
						{
							AnimController.StartAnimation(AnimEntering, AnimEnteringIntervalInS, false);
						}
						break;

					case Status.Moving:
						{
							AnimController.StartAnimation(AnimMoving, AnimMovingIntervalInS, true);
						}
						break;

					case Status.Leaving:
						{
							// Leaving reuses the entering interval of 0.1 s per frame, so it takes
							// as long as the entrance.
							AnimController.StartAnimation(AnimLeaving, AnimEnteringIntervalInS, false);
						}
						break;
				}
			}
			yield return 0;
		}
	}

	public override void HitByPlayer()
	{
		base.HitByPlayer();

		MoveController.Stop();
	}
	protected override void UnregisterMeFromTrapContainer()
	{
		if (this.audio != null)
		{
			audio.Stop();
		}

		base.UnregisterMeFromTrapContainer();
	}

	/// <summary>
	/// Stops the sound when the trap is destroyed from outside its own coroutine.
	/// </summary>
	public override void IAmBeingDestroyed()
	{
		base.IAmBeingDestroyed();

		if (this.audio != null)
		{
			audio.Stop();
		}
	}
}
