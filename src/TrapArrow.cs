/*
 * Spawns an arrow at a door, holds it there for one second, then runs it toward the facing door.
 * If the player hits it, it fades out and is destroyed; otherwise it leaves through the facing
 * door. Create reserves both doors and places the arrow at the source door. ActivateTrap then
 * starts a timer that closes and releases the source door after 1.2 s, and starts MainCoroutine.
 * MainCoroutine switches on the collider, steps CurrentStatus and hands the exit to LeaveToDoor in
 * the base class.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class TrapArrow : TrapBaseMovable {
    public enum Status {
        WaitingToEnter,
        Running,
        Leaving,
        None,
    }

    /// <summary>
    /// Used both as the MoveTo speed and as the arrival threshold against squared distance, so
    /// raising it also widens the arrival zone.
    /// </summary>
    public float runningSpeed;

    public Status CurrentStatus = Status.None;

    public override TrapType TrapType
    {
        get { return TrapType.Arrow; }
    }

    /// <summary>
    /// Returns null without creating anything when the door group yields no pair for doorPos. The
    /// new instance starts with its collider off so it cannot be hit while waiting at the door.
    /// </summary>
    public static TrapArrow Create(DoorPosType doorPos) {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var pair = doorGrp.GetDoorPairIfUnoccupied(doorPos);
        if (pair == null) {
            return null;
        }

        var instanceBase = GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Arrow);
        var newInstance = CommonProcedure.CreateInstanceUnder<TrapArrow>(
            instanceRoot: instanceBase,
            template: GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapArrow);
        newInstance.gameObject.SetActive(true);
        newInstance.SetEnableCollider(false);

        // 出現元のドアを開けて、両方のドアを占有する
        pair.srcDoor.SetDoorOpen(true);
        pair.srcDoor.SetOccupied(newInstance.gameObject);
        pair.dstDoor.SetOccupied(newInstance.gameObject);

        // とりあえずドアの位置に出現させる
        newInstance.SetStartingDoor(pair.srcDoor);
        newInstance.ActivateTrap(doorPos);
        return newInstance;
    }

    private void ActivateTrap(DoorPosType doorPos) {
        // 72/60 s is 1.2 s, so the source door closes shortly after the arrow starts running at
        // the 1 s mark.
        CloseStartingDoorAndUnoccupied(doorPos, 72.0f / 60.0f); 
        StartCoroutine(MainCoroutine());
        AnimController.StartAnimationWithSingleImage(0);
    }

    private IEnumerator MainCoroutine() {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var dstDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(StartingDoor.PosType));

        CurrentStatus = Status.WaitingToEnter;
        yield return new WaitForSeconds(1.0f);

        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapArrow);

        SetEnableCollider(true);
        CurrentStatus = Status.Running;
        Vector3 frontPosition = dstDoor.FrontMarker.transform.position;
        MoveController.MoveTo(frontPosition, runningSpeed);

        yield return 0;
        while (true) {
            // The destination door is closed and released here because the exit route that would
            // otherwise do it is skipped. The 0.8 s wait outlasts the 0.5 s fade.
            if (isHitByPlayer) {
                // 完全に消えるルート
                dstDoor.SetDoorOpen(false);
                dstDoor.ClearOccupied(gameObject);
                MoveController.Stop();
                AnimController.StopAnimation();

                FadeOutTargetImage(0.5f);

                yield return new WaitForSeconds(0.8f);

                UnregisterMeFromTrapContainer();
                Destroy(gameObject);
                yield break;
            }

            var diffToDest = frontPosition - transform.position;
            // Squared distance is compared with runningSpeed directly: with runningSpeed 4, the
            // loop ends once the arrow is within 2 units of the front marker.
            if (diffToDest.sqrMagnitude < runningSpeed) {
                // 反対側のドアの前に着いた
                break;
            }

            // A stopped mover also ends the loop, so the exit route starts even if the run ends
            // short of the front marker.
            if (MoveController.CurrentStatus == CharMoveController.Status.Stop) {
                // 移動が止まった
                break;
            }

            yield return 0;
        }

        // ドアから出ていくルート
        LeaveToDoor(dstDoor, MoveController, TargetImage, runningSpeed);
    }
}
