/*
 * Lion enemy that enters through a door, wanders the playground in alternating walk and pause
 * phases, and leaves through a free door when its lifetime ends, or fades out when the player hits
 * it. Create claims an unoccupied door and starts two coroutines. MainCoroutine drives
 * CurrentStatus and movement, and StartAnimation switches the frame sequence whenever that status
 * changes. A child probe reports other lions entering and leaving its trigger; the lion keeps them
 * in collidingLions, and FixedUpdate disables movement while that list holds any live lion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrapLion : TrapBaseMovable
{
	public enum Status
	{
		Entering,
		Walking,
		Stop,
		Leaving,
		
		None
	}
	/// <summary>
	/// Distance from the probe beyond which SuspendMovingCoroutine treats a blocking lion as gone.
	/// </summary>
	const float ProbeRange = 160;
	
	int[] AnimNormalWalking = new int[]{ 0,1 };
	int[] AnimWinkR = new int[]{ 1,3 };
	int[] AnimWinkL = new int[]{ 0,2 };
	int[] AnimStop = new int[]{ 0 };
	
	public override TrapType TrapType { get { return TrapType.Lion; }}
	
	public float WinkAnimationIntervalInS = 0.5f;
	public float WalkAnimationInvervalInS = 0.2f;
	public float WalkDurationInS = 2.7f;
	public float WinkDurationInS = 1.2f;
	public float walkingSpeedInS = 3.0f;
	
	public Status CurrentStatus = Status.Stop;
	Status AnimationStatus = Status.None;
	
	float statusElapsedInS = 0;
	
	public TrapLionProbe pathProbe;
	
	public int collisionCount = 0;
	
	public List<TrapLion> collidingLions = new List<TrapLion>();
	
	bool isFirstMovement = true;
	
	public static TrapLion Create(DoorPosType doorPos)
	{
		DoorGroup doorGroup = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
		Door door = doorGroup.GetDoorAt(doorPos);
		
		// Only one trap may use a door at a time, so callers get null when the door is taken.
		if(door.IsOccupied){
			return null;
		}
		
		TrapLion obj = CommonProcedure.CreateInstanceUnder<TrapLion>(
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Lion),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapLion
		);
		obj.gameObject.SetActive(true);
		obj.pathProbe.gameObject.SetActive(true);
	
		obj.SetEnableCollider(false);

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
		CurrentStatus = Status.Entering;
		
		SetEnableCollider(true);
		
		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapLion1);
		MoveController.MoveTo(GetFrontPosOfStartingDoor(), walkingSpeedInS,true);
		
		
		while(true){
			Vector3 diffToDest = StartingDoor.FrontMarker.transform.position - transform.position;
			// The squared distance is compared with the speed value, so with walkingSpeedInS at 3
			// the entry ends once the lion is within about 1.73 units of the door's front marker.
			if(diffToDest.sqrMagnitude < walkingSpeedInS){
				break;
			}
			yield return 0;
		}
		
		CurrentStatus = Status.Walking;
		
		// Starting far above any duration forces a walk-or-pause decision on the first frame of
		// the wandering phase.
		statusElapsedInS = 1000;
		
		while(true){
			// A hit takes priority over a timeout in the same frame.
			if(isHitByPlayer){
				CurrentStatus = Status.Leaving;
				StartCoroutine(DisappearFromHitByPlayerCoroutine());
				yield break;
			}else
			if(IsLifeTimeOut()){
				MoveController.Stop();
				
				Door dstDoor = null;
				// The lion stays stopped and polls each frame until some door is free.
				while(true){
					dstDoor = FindUnoccupiedDoor();
					if(dstDoor == null){
						yield return 0;
					}else{
						break;
					}
				}
				
				CurrentStatus = Status.Leaving;
				
				LeaveToDoor(dstDoor, MoveController, TargetImage, walkingSpeedInS);
				
				yield break;
			}else{
				float curDurationInS;
				if(CurrentStatus == Status.Walking){
					curDurationInS = WalkDurationInS;
				}else{
					curDurationInS = WinkDurationInS;
				}
				
				statusElapsedInS += Time.deltaTime;
				if(statusElapsedInS > curDurationInS){
					statusElapsedInS = 0;
					GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapLion2);
					
					// The lion walks when the random value exceeds 20 and pauses otherwise; a
					// pause then lasts WinkDurationInS instead of WalkDurationInS.
					if(GameInstance.Instance.GetRandom(100) > 20){
						CurrentStatus = Status.Walking;
						MoveController.MoveToRandomLocation(walkingSpeedInS);
					}else{
						CurrentStatus = Status.Stop;
						MoveController.Stop();
					}
				}
				
				// Arriving early ends the walk, and resetting AnimationStatus makes StartAnimation
				// pick the pause animation again.
				if(CurrentStatus == Status.Walking && MoveController.CurrentStatus == CharMoveController.Status.Stop){
					CurrentStatus = Status.Stop;
					AnimationStatus = Status.None;
				}
				
				yield return 0;
			}
		}
	}
	
	
	IEnumerator StartAnimation()
	{
		while(true){
			if(CurrentStatus != AnimationStatus){
				AnimationStatus = CurrentStatus;
				switch(AnimationStatus){
				case Status.Entering:
				case Status.Walking:
				case Status.Leaving:
					AnimController.StartAnimation(AnimNormalWalking,WalkAnimationInvervalInS,true);
					break;
				case Status.Stop:
						
					// Chooses the wink sequence that continues from the frame the walk cycle
					// stopped on: AnimWinkL starts at frame 0 and AnimWinkR at frame 1.
					if(AnimController.CurrentFrameIndex == 0){
						AnimController.StartAnimation(AnimWinkL,WinkAnimationIntervalInS,true);
					}else{
						AnimController.StartAnimation(AnimWinkR,WinkAnimationIntervalInS,true);
					}
					break;
						
				case Status.None:
					AnimController.StartAnimation(AnimStop,float.MaxValue,true);
					break;
				}
			}
			yield return 0;
		}
	}
	
	
	
	
	void FixedUpdate()
	{
		List<TrapLion> remainingLions = new List<TrapLion>();
		//Remove null reference
		foreach(TrapLion curLion in collidingLions){
			// Unity's overloaded null check also drops lions whose objects were destroyed.
			if(curLion != null){
				remainingLions.Add(curLion);
			}
		}
		
		collidingLions = remainingLions;

		MoveController.IsEnabled = (collidingLions.Count == 0);
	}
	
	public bool HasContainsInCollidingLions(TrapLion dstLion)
	{
		return collidingLions.Contains(dstLion);
	}
	
	public void OnProbeOtherLionLeft(TrapLion dstLion)
	{
		collidingLions.Remove(dstLion);
	}
	
	public void OnProbeDetectingOtherLion(TrapLion dstLion)
	{
		
		// If the other lion is not already yielding to this one, this lion yields and waits. If it
		// is, this lion steers around it instead, so the two never both wait on each other.
		if(!dstLion.HasContainsInCollidingLions(this)){
			
			collidingLions.Add(dstLion);
			StartCoroutine(SuspendMovingCoroutine(dstLion));
		}else{
			float myDegree = transform.rotation.eulerAngles.z;
			if(myDegree > 180){
				myDegree -= 180;
			}
			
			float targetDegree = dstLion.transform.rotation.eulerAngles.z;
			if(targetDegree > 180){
				targetDegree -= 180;
			}
			
			// After the fold above, myDegree is 0 only when the lion faces exactly 0 degrees, so
			// the detour turns clockwise then and counter-clockwise otherwise.
			float rotateDeg = myDegree > 0 ? 90 : -90;
			
			// Rotates the vector to the current target about the lion's own position; for example,
			// with rotateDeg 90 a target 100 units to the right becomes a point 100 units above.
			Vector3 rotatedDiff = Quaternion.Euler(0,0,rotateDeg) * (MoveController.TargetLocation - transform.position);
			rotatedDiff += transform.position;
			MoveController.MoveTo(rotatedDiff, walkingSpeedInS,true);
		}
	}
	
	
	IEnumerator SuspendMovingCoroutine(TrapLion dstLion)
	{
		while(true){
			// The check runs every half second, and the lion stays blocked until the other lion is
			// at least ProbeRange from the probe or has been destroyed.
			yield return new WaitForSeconds(	0.5f);
			if(dstLion == null){
				yield break;
			}
			
			float distance = (dstLion.transform.position - pathProbe.transform.position).magnitude;
			
			if(distance < ProbeRange){
				continue;
			}else
			{
				collidingLions.Remove(dstLion);
				break;
			}
		}
		
		yield return 0;
	}
	
	
}
