/*
 * Ice trap with the fire trap's door flow but blue door lights and a freezing animation. Create
 * refuses if either door is occupied; otherwise it claims both, opens and lights the source door
 * and places the trap there. TrapOperator waits 1 s, then opens the destination door, enables the
 * collider and tweens toward EndPos in 0.5 s while showing moving frames. It then switches to
 * freezing frames for 1 s and holds the frozen frame for 3 s. After that it swaps to the remains,
 * fades them out, and releases both doors before destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class TrapIce : TrapBase {
    [HideInInspector]
    public Vector3 EndPos;

    private Door srcDoor;
    private Door dstDoor;

    public GameObject ActiveObject;
    public GameObject RemainedObject;
    public Image[] ActiveImages;
    public Image[] RemainedImages;
    /// <summary>
    /// Every controller in this array is switched through the moving, freezing and frozen phases
    /// together.
    /// </summary>
    public AnimControllerBase[] ActiveAnimControllers;

    int[] AnimMovingFrames = new int[] { 0, 1 };
    int[] AnimFrozingFrames = new int[] { 1, 2 };
    /// <summary>
    /// A single frame shown with a float.MaxValue interval holds the frozen pose.
    /// </summary>
    int[] AnimFrozenFrames = new int[] { 3 };

    float AnimMovingIntervalInS = 0.1f;
    float AnimFrozingIntervalInS = 0.1f;

    public TrapIce() { }

    /// <summary>
    /// Collision follows ActiveObject, which the fade callback deactivates.
    /// </summary>
    public override bool CanBeCollidedByPlayer
    {
        get
        {
            return ActiveObject.activeSelf;
        }
    }

    public override TrapType TrapType
    {
        get { return TrapType.Ice; }
    }

    /// <summary>
    /// Resets visibility so the active visuals show and the remains stay hidden until the swap.
    /// </summary>
    void Start() {
        CommonProcedure.SetActive(ActiveObject.gameObject, true);
        for (int i = 0; i < ActiveImages.Length; i++) {
            CommonProcedure.SetActive(ActiveImages[i].gameObject, true);
        }
        CommonProcedure.SetActive(RemainedObject.gameObject, false);
    }

    public static TrapIce Create(DoorPosType doorPos) {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var doorInst = doorGrp.GetDoorAt(doorPos);
        // Both doors are checked before instantiation, so a refused call creates nothing.
        if (doorInst.IsOccupied) {
            return null;
        }
        var targetDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(doorPos));
        if (targetDoor.IsOccupied) {
            return null;
        }

        var instanceBase = GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Ice);
        var newInstance = CommonProcedure.CreateInstanceUnder<TrapIce>(
            instanceRoot: instanceBase,
            template: GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapIce);
        newInstance.gameObject.SetActive(true);

        // 対象ドアを設定
        doorInst.SetOccupied(newInstance.gameObject);
        targetDoor.SetOccupied(newInstance.gameObject);
        doorInst.SetDoorOpen(true);
        doorInst.SetLightOn(true, DoorLightType.Blue);

        // とりあえずドアの位置に出現させる
        newInstance.transform.position = doorInst.transform.position;
        newInstance.transform.localRotation = doorInst.transform.rotation;

        // 最終位置を算出
        newInstance.EndPos = targetDoor.RearMarker.transform.position;

        newInstance.ActivateTrap(doorPos);
        return newInstance;
    }

    private void ActivateTrap(DoorPosType doorPos) {
        StartCoroutine(TrapOperator(doorPos));
    }

    private IEnumerator TrapOperator(DoorPosType doorPos) {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;

        yield return new WaitForSeconds(1.0f);

        // The doors are fetched again from doorPos after the 1 s wait.
        this.srcDoor = doorGrp.GetDoorAt(doorPos);
        this.dstDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(doorPos));

        dstDoor.SetDoorOpen(true);
        dstDoor.SetLightOn(true, DoorLightType.Blue);

        SetEnableCollider(true);

        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapIce);

        // The movement tween lasts 0.5 s, exactly as long as the moving-frame phase that follows,
        // so the freezing frames start as the trap arrives.
        HOTween.To(gameObject.transform, 30.0f / 60.0f, new TweenParms().
            Prop("localPosition", EndPos));

        for (int i = 0; i < ActiveAnimControllers.Length; i++) {
            ActiveAnimControllers[i].StartAnimation(AnimMovingFrames, AnimMovingIntervalInS, isLooping: true);
        }
        yield return new WaitForSeconds(30.0f / 60.0f);

        for (int i = 0; i < ActiveAnimControllers.Length; i++) {
            ActiveAnimControllers[i].StartAnimation(AnimFrozingFrames, AnimFrozingIntervalInS, isLooping: true);
        }
        yield return new WaitForSeconds(60.0f / 60.0f);

        for (int i = 0; i < ActiveAnimControllers.Length; i++) {
            ActiveAnimControllers[i].StartAnimation(AnimFrozenFrames, float.MaxValue, isLooping: true);
        }
        // The active phase lasts 0.5 + 1 + 3 = 4.5 s, measured from the start of the movement.
        yield return new WaitForSeconds(3.0f);

        // Each completion callback deactivates ActiveObject, which ends player collisions through
        // CanBeCollidedByPlayer.
        for (int i = 0; i < ActiveImages.Length; i++) {
            HOTween.To(ActiveImages[i], 30.0f / 60.0f, new TweenParms().
                Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)).
                OnComplete(() => ActiveObject.gameObject.SetActive(false)));
        }

        RemainedObject.gameObject.SetActive(true);
        for (int i = 0; i < RemainedImages.Length; i++) {
            // Alpha starts at 0 so the 1 s tween fades the remains in from transparent to opaque
            // white.
            RemainedImages[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            HOTween.To(RemainedImages[i], 60.0f / 60.0f, new TweenParms().
                Prop("color", new Color(1.0f, 1.0f, 1.0f, 1.0f)));
        }

        // The collider is disabled and the trap unregistered while the remains are still visible,
        // so only the active phase counts as a hazard.
        SetEnableCollider(false);
        UnregisterMeFromTrapContainer();

        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < RemainedImages.Length; i++) {
            HOTween.To(RemainedImages[i], 30.0f / 60.0f, new TweenParms().
                Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)));
        }

        yield return new WaitForSeconds(1.0f);

        // Reached 1 + 4.5 + 1 + 1 = 7.5 s after activation. Each door is closed, unlit and
        // released using the same gameObject that Create registered.
        srcDoor.SetDoorOpen(false);
        srcDoor.SetLightOn(false, DoorLightType.Blue);
        dstDoor.SetDoorOpen(false);
        dstDoor.SetLightOn(false, DoorLightType.Blue);
        srcDoor.ClearOccupied(gameObject);
        dstDoor.ClearOccupied(gameObject);
        Destroy(gameObject);
    }
}
