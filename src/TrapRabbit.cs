/*
 * Rabbit trap that runs in from a door, lies in ambush, and turns into a killer that chases the
 * player if touched while ambushing. MainCoroutine steps CurrentStatus through WaitingToEnter,
 * RunningToAmbush, Ambushing, Transforming and KillerRunning, and StartAnimation switches frame
 * sequences whenever that status changes. TouchByPlayer is the only outside way to move it from
 * Ambushing to Transforming. If the ambush lifetime runs out first, it leaves through a free door
 * instead, and the killer phase also ends by leaving once its own lifetime runs out.
 */
using UnityEngine;
using System.Collections;

public class TrapRabbit : TrapBaseMovable
{
	public enum Status
	{
		WaitingToEnter,
		RunningToAmbush,
		Ambushing,
		Transforming,
		KillerRunning,
		Leaving,
		
		None
	}
	
	int[] AnimRabbitRunning = new int[]{ 0,1 };
	int[] AnimRabbitWaiting = new int[]{ 2,3 };
	int[] AnimKillerRabbitWaiting = new int[]{ 4,5 };
	int[] AnimKillerRabbitRunning = new int[]{ 6,7 };
	
	float AnimRabbitRunningIntervalInS = 0.3f;
	float AnimRabbitWaitingIntervalInS = 1f;
	float AnimKillerRabbitWaitingIntervalInS = 0.1f;
	float AnimKillerRabbitRunningIntervalInS = 0.1f;
	
	
	public override TrapType TrapType { get { return TrapType.Rabbit; }}
	
	public float runningSpeedInS = 6.0f;
	
	[HideInInspector]
	public bool IsTransformed = false;
	
	public Status CurrentStatus = Status.None;
	Status AnimationStatus = Status.None;
	
	public static TrapRabbit Create(DoorPosType doorPos)
	{
		DoorGroup doorGroup = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
		Door door = doorGroup.GetDoorAt(doorPos);
		
		// Returns null without creating anything when another trap already holds the door.
		if(door.IsOccupied){
			return null;
		}
		
		TrapRabbit obj = CommonProcedure.CreateInstanceUnder<TrapRabbit>(
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Rabbit),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapRabbit
		);
		obj.gameObject.SetActive(true);
		
		obj.SetEnableCollider(false);
		
		// This value is replaced when the ambush starts, and elapsedInS is reset there too, so the
		// lifetime counts from that point.
		obj.LifeInS = -1;
		
		door.SetDoorOpen(true);
		door.SetOccupied(obj.gameObject);
		
		obj.SetStartingDoor(door);
		obj.ActivateTrap(doorPos);
		
		return obj;
	}
	
	void ActivateTrap(DoorPosType doorPos)
	{
		CloseStartingDoorAndUnoccupied(doorPos, 2);
		
		StartCoroutine(MainCoroutine());
		StartCoroutine(StartAnimation());
	}
	
	IEnumerator MainCoroutine()
	{
		CurrentStatus = Status.WaitingToEnter;
		
		// The collider stays off during this one-second wait at the door.
		yield return new WaitForSeconds(1.0f);
		
		CurrentStatus = Status.RunningToAmbush;
		
		SetEnableCollider(true);
		
		// Run time in tenths of a second; for example, GetRandom returning 2 gives 0.5 seconds of
		// running toward the opposite door.
		float WalkDurationInS = (GameInstance.Instance.GetRandom(5)+3)/10f;
		
		MoveController.MoveTo(GetFrontOfOppositeOfStartingDoor(), runningSpeedInS,true);
		
		yield return new WaitForSeconds(WalkDurationInS);
		
		
		CurrentStatus = Status.Ambushing;
		MoveController.Stop();
		
		// Direction control is turned off so that the forced 180-degree rotation below holds
		// during the ambush.
		DirectionController.IsEnabled = false;
		transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
		
		LifeInS = GameInstance.Instance.GetRandom(3)+3;
		elapsedInS = 0;
		
		// The loop exits when TouchByPlayer changes the status; after a timeout with no free door,
		// the rabbit keeps ambushing and can still be touched.
		while(CurrentStatus == Status.Ambushing){
			if(IsLifeTimeOut()){
				
				Door dstDoor = FindUnoccupiedDoor();
				if(dstDoor != null){
					CurrentStatus = Status.Leaving;
					
					DirectionController.IsEnabled = true;
					LeaveToDoor(dstDoor, MoveController, TargetImage, runningSpeedInS);
					yield break;
				}
			}
			yield return 0;
		}
		

		// Already set when the rabbit was touched; this covers the loop exit and starts the
		// two-second transform pause.
		CurrentStatus = Status.Transforming;
		yield return new WaitForSeconds(2.0f);
		
		CurrentStatus = Status.KillerRunning;
		
		DirectionController.IsEnabled = true;
	
		IsTransformed = true;
		LifeInS = GameInstance.Instance.GetRandom(10)+5;
		elapsedInS = 0;
		
		// The rabbit retargets the player's current position every half second, so a hit is only
		// noticed at those checks.
		while(!IsLifeTimeOut ()){
			if(isHitByPlayer){
				MoveController.Stop();
				AnimController.StopAnimation();
				// The 0.8-second wait outlasts the 0.5-second fade before the rabbit is
				// unregistered and destroyed.
				FadeOutTargetImage(0.5f);
				yield return new WaitForSeconds(0.8f);
				UnregisterMeFromTrapContainer();
				Destroy(gameObject);
				yield break;
			}
			MoveController.MoveTo(GameInstance.Instance.uiManager.InPlayController.playerController.transform.position,runningSpeedInS, false);
			yield return new WaitForSeconds(0.5f);
		}
		
		// After the killer lifetime ends, the rabbit polls every frame until a door is free, then
		// leaves through it.
		while(true){
			Door dstDoor = FindUnoccupiedDoor();
			if(dstDoor != null){
				CurrentStatus = Status.Leaving;
				LeaveToDoor(dstDoor, MoveController, TargetImage, runningSpeedInS);
				yield break;
			}
			yield return 0;
		}
	}
	
	public void TouchByPlayer()
	{
		if(CurrentStatus == Status.Ambushing){
			Debug.Log("Ambushed Rabbit is touched");
			CurrentStatus = Status.Transforming;
		}
	}
	
	IEnumerator StartAnimation()
	{
		while(true){
			if(CurrentStatus != AnimationStatus){
				AnimationStatus = CurrentStatus;
				switch(AnimationStatus){
				case Status.WaitingToEnter:
					AnimController.StartAnimation(AnimRabbitRunning,AnimRabbitRunningIntervalInS,true);
					break;
				case Status.RunningToAmbush:
					AnimController.StartAnimation(AnimRabbitRunning,AnimRabbitRunningIntervalInS,true);
					break;
				case Status.Ambushing:
					AnimController.StartAnimation(AnimRabbitWaiting,AnimRabbitWaitingIntervalInS,true);
					break;
				case Status.Transforming:
					AnimController.StartAnimation(AnimKillerRabbitWaiting,AnimKillerRabbitWaitingIntervalInS,true);
					break;
				case Status.KillerRunning:
					AnimController.StartAnimation(AnimKillerRabbitRunning,AnimKillerRabbitRunningIntervalInS,true);
					break;
					
				case Status.Leaving:
					// Leaving reuses the plain running frames but at the faster killer interval.
					AnimController.StartAnimation(AnimRabbitRunning,AnimKillerRabbitRunningIntervalInS,true);
					break;
				}
			}
			yield return 0;
		}
	}
}
