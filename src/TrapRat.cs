/*
 * Rat trap that runs in from a door and scurries between random points until its lifetime ends,
 * then leaves through a free door, or fades out when the player hits it. All behaviour runs in
 * UpdateChild each frame, with CurrentStatus moving between None and Walking; once it reaches
 * Leaving, further updates are skipped.
 */
using UnityEngine;

public class TrapRat : TrapBaseMovable
{
	public enum Status
	{
		Walking, Leaving,
		
		None
	}
	
	int[] AnimNormalWalking = new int[]{ 0,1,2,3 };
	
	public override TrapType TrapType { get { return TrapType.Rat; }}

	
	public float WalkAnimationInvervalInS = 0.1f;
	public float WalkDurationInS = 1.0f;
	public float walkingSpeedInS = 3.0f;
	
	public Status CurrentStatus = Status.None;
	
	float statusElapsedInS = 0;
	
	bool isFirstMovement = true;
	
	public static TrapRat Create(DoorPosType doorPos)
	{
		DoorGroup doorGroup = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
		Door door = doorGroup.GetDoorAt(doorPos);
		
		if(door.IsOccupied){
			return null;
		}
		
		TrapRat obj = CommonProcedure.CreateInstanceUnder<TrapRat>(
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Rat),
			GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapRat
		);
		obj.gameObject.SetActive(true);
		
		// The lifetime is randomised before ActivateTrap starts the looping four-frame run cycle.
		obj.LifeInS = GameInstance.Instance.GetRandom(10)+7;
		door.SetDoorOpen(true);
		door.SetOccupied(obj.gameObject);
		
		obj.SetStartingDoor(door);
		obj.ActivateTrap(doorPos);
		
		return obj;
	}
	
	void ActivateTrap(DoorPosType doorPos)
	{
		CloseStartingDoorAndUnoccupied(doorPos, 2);
		
		AnimController.StartAnimation(AnimNormalWalking,WalkAnimationInvervalInS,true);
	}
	
	protected override void UpdateChild ()
	{
		if(CurrentStatus == Status.Leaving){
			return;
		}
		
		// A hit is checked before the lifetime, so a hit on the same frame as a timeout fades the
		// rat out.
		if(isHitByPlayer){
			CurrentStatus = Status.Leaving;
			StartCoroutine(DisappearFromHitByPlayerCoroutine());
			return;
		}else{
		
			if(IsLifeTimeOut()){
				// Until a free door is found, this branch runs every frame and keeps the rat
				// stopped.
				MoveController.Stop();
				
				Door dstDoor = FindUnoccupiedDoor();
				if(dstDoor != null){
					CurrentStatus = Status.Leaving;
					LeaveToDoor(dstDoor, MoveController, TargetImage, walkingSpeedInS);
				}
				return;
				
			}
			
			float curDurationInS = WalkDurationInS;
		
			statusElapsedInS += Time.deltaTime;
			if(statusElapsedInS > curDurationInS){
				statusElapsedInS = 0;
				// Any integer modulo 1 is 0, so each elapsed interval sets the status to Walking.
				CurrentStatus = (Status)(((int)CurrentStatus+1)%1);
				
				if(CurrentStatus == Status.Walking){
					// The first walk heads to the front of the starting door; later walks pick
					// random locations.
					if(isFirstMovement){
						MoveController.MoveTo(GetFrontPosOfStartingDoor(), walkingSpeedInS,true);
						isFirstMovement = false;
					}else{
						MoveController.MoveToRandomLocation(walkingSpeedInS);
					}
				}else{
					MoveController.Stop();
				}
			}
			
			// Reaching the target before the interval ends drops the status to None until the next
			// interval.
			if(CurrentStatus == Status.Walking &&  MoveController.CurrentStatus == CharMoveController.Status.Stop){
				CurrentStatus = Status.None;
			}
		}
	}
}
