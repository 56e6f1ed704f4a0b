/*
 * Fire trap that bursts from one door to the opposite door. Create refuses to spawn if either door
 * is occupied; otherwise it claims both, opens the source door with a red light and places the
 * flame there. TrapOperator waits 1 s, then opens and lights the destination door, enables the
 * collider and tweens the flame toward EndPos in 0.5 s. After 3.5 s it swaps the active images for
 * fading-in remains. Once the remains fade out, both doors are closed, unlit and released, and the
 * object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class TrapFire : TrapBase {
    /// <summary>
    /// Set by Create from the destination door's rear marker position and used as the localPosition
    /// tween target.
    /// </summary>
    [HideInInspector]
    public Vector3 EndPos;

    private Door srcDoor;
    private Door dstDoor;

    public GameObject ActiveObject;
    public GameObject RemainedObject;
    public Image[] ActiveImages;
    public Image[] RemainedImages;

    public TrapFire() { }

    /// <summary>
    /// Collision follows ActiveObject, so once the active images' fade deactivates it, the player
    /// can no longer collide.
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
        get { return TrapType.Fire; }
    }

    /// <summary>
    /// Each instance starts with the active visuals shown and the remains hidden, whatever state
    /// the template was saved in.
    /// </summary>
    void Start() {
        CommonProcedure.SetActive(ActiveObject.gameObject, true);
        for (int i=0; i<ActiveImages.Length; i++) {
            CommonProcedure.SetActive(ActiveImages[i].gameObject, true);
        }
        CommonProcedure.SetActive(RemainedObject.gameObject, false);
    }

    public static TrapFire Create(DoorPosType doorPos) {
        var doorGrp = GameInstance.Instance.uiManager.InPlayController.DoorGroup;
        var doorInst = doorGrp.GetDoorAt(doorPos);
        // Both doors are checked before anything is instantiated, so a refused call leaves no
        // object behind.
        if (doorInst.IsOccupied) {
            return null;
        }
        var targetDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(doorPos));
        if (targetDoor.IsOccupied) {
            return null;
        }

        var instanceBase = GameInstance.Instance.uiManager.InPlayController.TrapContainer.GetTrapInstanceBase(TrapType.Fire);
        var newInstance = CommonProcedure.CreateInstanceUnder<TrapFire>(
            instanceRoot: instanceBase,
            template: GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateTrapFire);
        newInstance.gameObject.SetActive(true);
        newInstance.SetEnableCollider(false);

        // 対象ドアを設定
        doorInst.SetOccupied(newInstance.gameObject);
        targetDoor.SetOccupied(newInstance.gameObject);
        doorInst.SetDoorOpen(true);
        doorInst.SetLightOn(true, DoorLightType.Red);
        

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

        // The doors are looked up again from doorPos after the wait; Create's door references are
        // not kept.
        this.srcDoor = doorGrp.GetDoorAt(doorPos);
        this.dstDoor = doorGrp.GetDoorAt(DoorPosTypeUtil.GetOppositePos(doorPos));

        dstDoor.SetDoorOpen(true);
        dstDoor.SetLightOn(true, DoorLightType.Red);

        SetEnableCollider(true);

        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.TrapFire);

        HOTween.To(gameObject.transform, 30.0f/60.0f, new TweenParms().
            Prop("localPosition", EndPos));
        // The 3.5 s counts from the tween start, so the flame sits at the far side for about 3 s
        // before fading.
        yield return new WaitForSeconds(3.5f);

        // Each image's completion callback deactivates ActiveObject, which also makes
        // CanBeCollidedByPlayer false.
        for (int i = 0; i < ActiveImages.Length; i++) {
            HOTween.To(ActiveImages[i], 30.0f / 60.0f, new TweenParms().
                Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)).
                OnComplete(() => ActiveObject.gameObject.SetActive(false)));
        }

        RemainedObject.gameObject.SetActive(true);
        for (int i = 0; i < RemainedImages.Length; i++) {
            // Alpha is reset to 0 first, so the 1 s tween fades the remains in from transparent
            // white to opaque white.
            RemainedImages[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            HOTween.To(RemainedImages[i], 60.0f / 60.0f, new TweenParms().
                Prop("color", new Color(1.0f, 1.0f, 1.0f, 1.0f)));
        }

        // Collider off and unregistering happen while the remains are still visible, so only the
        // active phase can hit the player.
        SetEnableCollider(false);
        UnregisterMeFromTrapContainer();

        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < RemainedImages.Length; i++) {
            HOTween.To(RemainedImages[i], 30.0f / 60.0f, new TweenParms().
                Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)));
        }

        yield return new WaitForSeconds(1.0f);

        // From activation this point is reached after 1 + 3.5 + 1 + 1 = 6.5 s; the doors are then
        // closed, unlit and released with the same gameObject that Create registered.
        srcDoor.SetDoorOpen(false);
        srcDoor.SetLightOn(false, DoorLightType.Red);
        dstDoor.SetDoorOpen(false);
        dstDoor.SetLightOn(false, DoorLightType.Red);
        srcDoor.ClearOccupied(gameObject);
        dstDoor.ClearOccupied(gameObject);
        Destroy(gameObject);
    }
}
