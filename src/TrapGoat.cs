/*
 * Goat trap that waits at its door, charges toward the opposite door while throwing dust, then
 * leaves through that door, or vanishes if the player hits it. Create claims a door pair.
 * ActivateTrap schedules the source door to close after 2 s and starts two coroutines.
 * MainCoroutine steps CurrentStatus through waiting and running. StartAnimation polls
 * CurrentStatus every frame and restarts the animation only when the status changes. Once running
 * begins, DustCreatingCoroutine spawns TrapDust puffs at DustEmittingPos. The exit goes through
 * LeaveToDoor in the base class.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class TrapGoat : TrapBaseMovable {
    public enum Status {
        WaitingToEnter,
        WaitingToRun,
        Running,
        Leaving,
        None,
    }

    #region Inspector

    // 粉塵を生み出すギミック
    public GameObject DustEmittingPos;

    // 走る速度
    public float runningSpeed;

    // アニメーション・フレームインデックスの配列
    int[] AnimWaiting = new int[] { 0, 1 };
    int[] AnimWaitingToRun = new int[] { 2 };
    int[] AnimRunning = new int[] { 2, 3 };

    // 間隔
    float AnimWaitingIntervalInS = 0.4f;
    float AnimRunningIntervalInS = 0.1f;

    #endregion

    /// <summary>
    /// Only MainCoroutine writes this field. MainCoroutine runs up to its first yield inside
    /// ActivateTrap, so it already holds WaitingToEnter when StartAnimation first compares it.
    /// </summary>
    public Status CurrentStatus = Status.None;
    /// <summary>
    /// Holds the last status StartAnimation acted on; starting at None makes the first real status
    /// count as a change.
    /// </summary>
    private Status AnimationStatus = Status.None;

    public override TrapType TrapType {
        get { return TrapType.Goat; }
    }

    public static TrapGoat Create(DoorPosType doorPos) {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var pair = doorGrp.GetDoorPairIfUnoccupied(doorPos);
        if (pair == null) {
            return null;
        }

        var instanceBase = GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Goat);
        var newInstance = CommonProcedure.CreateInstanceUnder<TrapGoat>(
            instanceRoot: instanceBase,
            template: GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapGoat);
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
        // 120/60 s is 2 s, matching MainCoroutine's 90/60 + 30/60 = 2 s wait, so the source door
        // closes about when the charge begins.
        CloseStartingDoorAndUnoccupied(doorPos, 120.0f / 60.0f);
        StartCoroutine(MainCoroutine());
        StartCoroutine(StartAnimation());
    }

    /// <summary>
    /// Emits a puff every 3/60 = 0.05 s. It stops once isHitByPlayer is set or CurrentStatus is
    /// Leaving; otherwise it runs until the object is destroyed.
    /// </summary>
    private IEnumerator DustCreatingCoroutine() {
        while (true) {
            if (isHitByPlayer) {
                // プレイヤーにやられたら粉塵を出さない
                yield break;
            }

            if (CurrentStatus == Status.Leaving) {
                // ドアに向かって進むフェーズになったら粉塵を出さない
                yield break;
            }

            TrapDust.Create(DustEmittingPos.transform.position);
            yield return new WaitForSeconds(3.0f / 60.0f);
        }
    }

    private IEnumerator MainCoroutine() {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var dstDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(StartingDoor.PosType));

        CurrentStatus = Status.WaitingToEnter;
        yield return new WaitForSeconds(90.0f / 60.0f);

        CurrentStatus = Status.WaitingToRun;
        yield return new WaitForSeconds(30.0f / 60.0f);

        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapGoat);

        CurrentStatus = Status.Running;
        SetEnableCollider(true);
        Vector3 frontPosition = dstDoor.FrontMarker.transform.position;
        MoveController.MoveTo(frontPosition, runningSpeed);
        // 砂塵を引き起こすルーチン
        StartCoroutine(DustCreatingCoroutine());

        while (true) {
            // On a hit, the collider goes off and the destination door is released. The 48/60 =
            // 0.8 s wait outlasts the 0.5 s fade before unregistering.
            if (isHitByPlayer) {
                // 完全に消えるルート
                dstDoor.SetDoorOpen(false);
                dstDoor.ClearOccupied(gameObject);
                MoveController.Stop();
                AnimController.StopAnimation();
                SetEnableCollider(false);       
                FadeOutTargetImage(30.0f / 60.0f);

                yield return new WaitForSeconds(48.0f / 60.0f);
                UnregisterMeFromTrapContainer();
                Destroy(gameObject);
                yield break;
            }

            var diffToDest = frontPosition - transform.position;
            // The fixed threshold of 30 on squared distance means arrival within about 5.48 units
            // of the front marker, whatever the speed.
            if (diffToDest.sqrMagnitude < 30.0f) {
                // 反対側のドアの前に着いた
                break;
            }

            if (MoveController.CurrentStatus == CharMoveController.Status.Stop) {
                // 移動が止まった
                break;
            }

            yield return 0;
        }

        // LeaveToDoor then uses runningSpeed both as the walking speed and as its arrival
        // tolerance.
        LeaveToDoor(dstDoor, MoveController, TargetImage, runningSpeed);
    }

    IEnumerator StartAnimation() {
        while (true) {
            if (CurrentStatus == AnimationStatus) {
                // 状態が変わってない
                yield return 0;
                continue;
            }

            // Records the Leaving-to-Running change without restarting the animation, since both
            // statuses use the same running frames.
            if (AnimationStatus == Status.Leaving && CurrentStatus == Status.Running) {
                // ドアから出てきてUターンして戻っていくときだけ
                AnimationStatus = CurrentStatus;
                yield return 0;
                continue;
            }

            AnimationStatus = CurrentStatus;
            switch (AnimationStatus) {
                case Status.WaitingToEnter:
                    AnimController.StartAnimation(AnimWaiting, AnimWaitingIntervalInS, isLooping: true);
                    break;
                case Status.WaitingToRun:
                    // With one frame and a float.MaxValue interval, frame 2 is held as a still
                    // pose.
                    AnimController.StartAnimation(AnimWaitingToRun, float.MaxValue, isLooping: true);
                    break;
                case Status.Running:
                case Status.Leaving:
                    AnimController.StartAnimation(AnimRunning, AnimRunningIntervalInS, isLooping: true);
                    break;
                // None leaves the current animation untouched.
                case Status.None:
                    break;
            }
            yield return 0;
        }
    }
}
