/*
 * Slides the bar between ClosedPos and OpenPos in local space with HOTween tweens, starting
 * closed. IsOpen changes as soon as the tween begins, not when it ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class CageBar : MonoBehaviour {
  public bool IsOpen = false;

  public Vector3 ClosedPos = Vector3.zero;
  public Vector3 OpenPos = Vector3.zero;

  void Awake() {
    transform.localPosition = ClosedPos;
  }

  public void SetOpenCageBar(bool isOpen) {
    if (isOpen) {
      HOTween.To(gameObject.transform, SharedConstants.DoorCageOpenTimeInS, new TweenParms().Prop("localPosition", OpenPos));
      IsOpen = true;
    } else {
      HOTween.To(gameObject.transform, SharedConstants.DoorCageCloseTimeInS, new TweenParms().Prop("localPosition", ClosedPos));
      IsOpen = false;
    }
  }

  #region Debug Functions
  public void Debug_OnButtonClicked() {
    SetOpenCageBar(!IsOpen);
  }
  #endregion
}
