/*
 * One door with a cage bar that opens and closes, red and blue lights shown through image alpha,
 * and a single occupant slot. It starts closed, dark and empty. At most one light shows, since
 * turning one on turns the other off. Front and rear markers give distances from an object.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class Door : MonoBehaviour {
  public DoorPosType PosType;

  public CageBar CageBar;
  public Image RedLightImage;
  public Image BlueLightImage;

  public Image ShadowImage;

  public GameObject FrontMarker;
  public GameObject RearMarker;

  public GameObject Occupant;

  public Color FadeOutColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
  public Color FadeInColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

  void Start() {
    InitializeForNewGame();
  }
  public void InitializeForNewGame() {
    SetDoorOpen(false);
    SetLightOn(false, DoorLightType.None);
    Occupant = null;
  }

  public bool IsOccupied {
    get {
      return Occupant != null;
    }
  }
  /// <summary>
  /// Claims the slot only when it is empty and returns false without replacing an existing
  /// occupant.
  /// </summary>
  public bool SetOccupied(GameObject newOccupant) {
    if (Occupant == null) {
      Occupant = newOccupant;
      return true;
    }
    return false;
  }
  /// <summary>
  /// Clears only when the given object is the occupant, so a caller holding an older occupant
  /// cannot evict a newer one.
  /// </summary>
  public bool ClearOccupied(GameObject occupant) {
    if (Occupant == occupant) {
      Occupant = null;
      return true;
    }
    return false;
  }

  public DoorPosType OppositeDoorPos {
    get {
      return DoorPosTypeUtil.GetOppositePos(PosType);
    }
  }

  #region DoorOperator
  public void SetDoorOpen(bool isOpen) {
    if (isOpen) {
      // The sound plays only on opening.
      GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DoorOpen);
    }
    CageBar.SetOpenCageBar(isOpen);
  }

  public bool IsDoorOpen {
    get {
      return CageBar.IsOpen;
    }
  }

  public void SetLightOn(bool isOn, DoorLightType lightType) {
    Color color = isOn ? FadeInColor : FadeOutColor;
    float fadeInS = isOn ? SharedConstants.LightFadeInTimeInS : SharedConstants.LightFadeOutTimeInS;

    switch (lightType) {
    case DoorLightType.Red:
      RedLightImage.color = color;
      // Turning red on forces blue off, so both are never lit together.
      if (isOn && IsBlueOn()) {
        BlueLightImage.color = FadeOutColor;
      }
      break;
    case DoorLightType.Blue:
      BlueLightImage.color = color;
      if (isOn && IsRedOn()) {
        RedLightImage.color = FadeOutColor;
      }
      break;
    // None turns both lights off whatever isOn is.
    case DoorLightType.None:
      RedLightImage.color = FadeOutColor;
      BlueLightImage.color = FadeOutColor;
      break;
    }
  }

  public bool IsRedOn() {
    // A light counts as on whenever its alpha is above zero.
    return RedLightImage.color.a > 0.0f;
  }

  public bool IsBlueOn() {
    return BlueLightImage.color.a > 0.0f;
  }

  #endregion


  #region Debug Function
  public void Debug_ToggleDoorOpen() {
    SetDoorOpen(!CageBar.IsOpen);
  }

  public void Debug_ToggleRedLight() {
    SetLightOn(!IsRedOn(), DoorLightType.Red);
  }

  public void Debug_ToggleBlueLight() {
    SetLightOn(!IsBlueOn(), DoorLightType.Blue);
  }
  #endregion

  #region DoorCenterPosition
  public float GetDistanceToFront(GameObject src) {
    return (src.transform.position - FrontMarker.transform.position).magnitude;
  }
  public float GetDistanceToRear(GameObject src) {
    return (src.transform.position - RearMarker.transform.position).magnitude;
  }
  #endregion
}
