/*
 * Shared behaviour for traps that walk between doors. Each frame, Update adds to elapsedInS and
 * calls UpdateChild until the player controller reports game over. At that point it disables the
 * controllers once, then shrinks and fades the image before destroying the object. Subclasses
 * place the trap with SetStartingDoor and release the start door after a delay with
 * CloseStartingDoorAndUnoccupied. They finish with LeaveToDoor, which walks to the door front,
 * opens the door, walks to the rear marker while fading, then closes and releases the door,
 * unregisters and destroys. The isLeft flag, set when that door opens, turns off player
 * collisions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

// 移動可能なトラップ  TrapArrow / Goatなど
public abstract class TrapBaseMovable : TrapBase {
    // ターゲット画像
    public Image TargetImage;

    // アニメ
    public AnimControllerBase AnimController;

    // 移動用
    public CharMoveController MoveController;

    // 方向制御用のクラス
    public CharDirectionController DirectionController;

    // 出現元のドア
    [HideInInspector]
    protected Door StartingDoor;

    // 生存時間
    public float LifeInS = 12.0f;

    // 生存時間のカウント
    public float elapsedInS = 0.0f;

    // ゲームオーバーの処理がすでに始まったか
    private bool isGameOverProcedureStarted = false;

    /// <summary>
    /// Set only in LeaveToDoorCoroutine once the destination door opens; from then on
    /// CanBeCollidedByPlayer returns false.
    /// </summary>
    private bool isLeft = false;
    public bool IsLeft {
        get { return isLeft; }
    }
    public override bool CanBeCollidedByPlayer
    {
        get 
        {
            return !IsLeft; 
        }
    }

    protected TrapBaseMovable() { }

    // アニメーションの開始値（実際の大きさ）
    private static Vector3 ScaledAnimationInitValue = new Vector3(2, 2, 0);

    /// <summary>
    /// Copies the door's position and rotation so the trap appears at the door. StartingDoor must
    /// be set before any coroutine reads StartingDoor.PosType or calls the door-front helpers.
    /// </summary>
    protected void SetStartingDoor(Door srcDoor) {
        StartingDoor = srcDoor;
        transform.position = srcDoor.transform.position;
        transform.localRotation = srcDoor.transform.rotation;
    }

    private void Update() {
        // The flag makes the game-over branch run only once. From then on elapsedInS stops growing
        // and UpdateChild is never called again.
        if (GameInstance.Instance.uiManager.InPlayController.playerController.IsGameOver) {
            if (!isGameOverProcedureStarted)
            {
                isGameOverProcedureStarted = true;
                if (AnimController != null) { AnimController.IsEnabled = false; }
                if (MoveController != null) { MoveController.IsEnabled = false; }
                if (DirectionController != null) { DirectionController.IsEnabled = false; }
                StartCoroutine(GameOverProcedure());
            }
        }
        else {
            elapsedInS += Time.deltaTime;
            UpdateChild();
        }
    }

    /// <summary>
    /// Shrinks the image to zero scale and fades it to transparent over 1 s, then waits 66/60 = 1.1
    /// s so both tweens finish before destruction. With no image, the object is destroyed at once.
    /// </summary>
    private IEnumerator GameOverProcedure() {
        if (TargetImage != null) {
            HOTween.To(TargetImage.transform, 60.0f / 60.0f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.EaseInOutBounce));
            HOTween.To(TargetImage, 60.0f / 60.0f, new TweenParms().Prop("color", new Color(0, 0, 0, 0)));
            yield return new WaitForSeconds(66.0f / 60.0f);
        }
        Destroy(gameObject);
    }

    // スケールしてアニメーション
    protected void StartScaledInAnimation() {
        // HOTween.From starts the scale at (2,2,0) and eases it back to the current scale over 0.3
        // s.
        HOTween.From(gameObject.transform, 0.3f, new TweenParms().Prop("localScale", ScaledAnimationInitValue).Ease(EaseType.EaseOutCirc));
    }

    // 継承先で必要な動き
    protected virtual void UpdateChild() { }

    // ライフタイム判定
    protected bool IsLifeTimeOut() {
        // Zero or negative LifeInS means endless life, so no timeout is ever reported. With
        // LifeInS 12, this turns true once elapsedInS reaches 12.
        if (LifeInS <= 0) return false;     // 無限ライフの場合

        return elapsedInS >= LifeInS;
    }

    protected void CloseStartingDoorAndUnoccupied(DoorPosType doorPos, float timeInS) {
        var door = GameInstance.Instance.uiManager.InPlayController.DoorGroup.GetDoorAt(doorPos);
        CloseStartingDoorAndUnoccupied(door, timeInS);
    }

    // Goat/Arrowなどの、「出現してからしばらくの間ドアを塞ぐ」トラップのための機構
    protected void CloseStartingDoorAndUnoccupied(Door door, float timeInS) {
        StartCoroutine(ClosingDoorCoroutine(door, timeInS));
    }

    /// <summary>
    /// Does nothing if the door is already closed when the coroutine first runs. Elapsed time comes
    /// from DateTime.UtcNow rather than Unity's Time, so Time.timeScale does not stretch it.
    /// </summary>
    private IEnumerator ClosingDoorCoroutine(Door door, double timeInS) {
        if (!door.IsDoorOpen) {
            yield break;
        }

        var startTime = DateTime.UtcNow;
        while (true) {
            var elapsed = DateTime.UtcNow - startTime;
            if (elapsed.TotalSeconds >= timeInS) {
                door.SetDoorOpen(false);
                door.ClearOccupied(this.gameObject);
                yield break;
            }
            yield return 0;
        }
    }

    // 出ていくための空いているドアを探して占有する
    protected Door FindUnoccupiedDoor() {
        // Returns null when no door is found. Otherwise it marks the chosen door as occupied by
        // this object before returning it, so the caller must release it later.
        var door = GameInstance.Instance.uiManager.InPlayController.DoorGroup.FindUnoccupiedRandomDoor();
        if (door == null) {
            return null;
        }

        door.SetOccupied(gameObject);
        return door;
    }

    // ドアに向かう
    protected void LeaveToDoor(Door dstDoor, CharMoveController MoveController, Image targetImage, float speed) {
        StartCoroutine(LeaveToDoorCoroutine(dstDoor, MoveController, targetImage, speed));
    }

    /// <summary>
    /// Both arrival checks compare distance with walkingSpeedInS, so the speed also sets the
    /// arrival tolerance. The door is opened and isLeft set only after the first check passes.
    /// </summary>
    private IEnumerator LeaveToDoorCoroutine(Door dstDoor, CharMoveController MoveController, Image targetImage, float walkingSpeedInS) {
        MoveController.MoveTo(dstDoor.FrontMarker.transform.position, walkingSpeedInS);
        while (true) {
            if (dstDoor.GetDistanceToFront(MoveController.gameObject) < walkingSpeedInS) {
                break;
            }
            yield return 0;
        }

        dstDoor.SetDoorOpen(true);     // ドアを開けて外へ出ていく
        isLeft = true;
        MoveController.MoveTo(dstDoor.RearMarker.transform.position, walkingSpeedInS, false);
        // The 3 s fade runs on its own; if the rear marker is reached sooner, the object is
        // destroyed mid-fade.
        HOTween.To(targetImage, 3.0f, new TweenParms().Prop("color", new Color(0, 0, 0, 0)).Ease(EaseType.EaseInQuad));
        while (true) {
            if (dstDoor.GetDistanceToRear(MoveController.gameObject) < walkingSpeedInS) {
                break;
            }
            yield return 0;
        }

        // Closing and releasing the door before destroying hands it back for new traps;
        // ClearOccupied is given this same gameObject that occupied it.
        dstDoor.SetDoorOpen(false);
        dstDoor.ClearOccupied(gameObject);
        UnregisterMeFromTrapContainer();
        Destroy(gameObject);
    }

    protected void FadeOutTargetImage(float timeInS) {
        HOTween.To(TargetImage, timeInS, new TweenParms().Prop("color", new Color(0, 0, 0, 0)).Ease(EaseType.EaseInQuad));
    }

    protected Vector3 GetFrontPosOfStartingDoor() {
        if (StartingDoor == null) { return transform.position; }
        return StartingDoor.FrontMarker.transform.position;
    }

    protected Vector3 GetFrontOfOppositeOfStartingDoor() {
        if (StartingDoor == null) { return transform.position; }
        var oppos = DoorPosTypeUtil.GetOppositePos(StartingDoor.PosType);
        return GameInstance.Instance.uiManager.InPlayController.DoorGroup.GetDoorAt(oppos).FrontMarker.transform.position;
    }

    /// <summary>
    /// z is zeroed so the push stays in the plane, and the result is clamped by ClampInPlayGround.
    /// Example: direction (3,4,5) with distance 10 becomes (3,4,0), normalized (0.6,0.8,0), giving
    /// an offset of (6,8,0) before clamping.
    /// </summary>
    public override bool PushBack(Vector3 direction, float distance) {
        direction.z = 0;
        var tmpPos = transform.position + direction.normalized * distance;
        transform.position = GameInstance.Instance.uiManager.InPlayController.ClampInPlayGround(tmpPos);

        // 動いたときにスプライトも更新
        if (DirectionController != null) {
            DirectionController.Clear();
        }

        return true;
    }

    /// <summary>
    /// Movement stops and the collider is disabled first, so no further hits register during the
    /// fade. The 0.5 s wait matches the fade length before the trap unregisters and is destroyed.
    /// </summary>
    protected IEnumerator DisappearFromHitByPlayerCoroutine() {
        MoveController.Stop();
        SetEnableCollider(false);

        FadeOutTargetImage(0.5f);
        yield return new WaitForSeconds(0.5f);

        UnregisterMeFromTrapContainer();
        Destroy(gameObject);
    }
}
