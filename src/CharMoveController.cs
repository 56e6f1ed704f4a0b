/*
 * Moves the object toward TargetLocation in straight steps of SpeedInS world units per fixed step
 * while Moving. It snaps to the target and switches to Stop once the target is within one step.
 * MoveTo sets the target, clamps it into the playground unless told not to, and starts movement.
 */
using UnityEngine;

public class CharMoveController : MonoBehaviour {
  [HideInInspector]
  public GameObject TargetChar;
  public Vector3 TargetLocation;

  [HideInInspector]
  public float SpeedInS;

  public float SpaceInPlayground;

  public Status CurrentStatus = Status.Stop;
  public bool IsEnabled = true;

  public enum Status {
    Moving,
    Stop,
  }

  void Awake() {
    TargetChar = gameObject;
  }

  void FixedUpdate() {
    if (!IsEnabled) {
      return;
    }
    if (CurrentStatus != Status.Moving) {
      return;
    }

    Vector3 distance = TargetLocation - TargetChar.transform.position;
    // Squared lengths are compared, so no square root is needed. If less than one step remains,
    // snapping stops it overshooting and swinging around the target; with 3 units left and speed 5
    // it snaps.
    if (distance.sqrMagnitude < SpeedInS * SpeedInS) {
      TargetChar.transform.position = TargetLocation;
      CurrentStatus = Status.Stop;
      return;
    }

    distance.Normalize();
    distance = distance * SpeedInS;

    TargetChar.transform.position = TargetChar.transform.position + distance;
  }

  public void OnPushedBack() {
  }

  #region MoveManipulators
  public void MoveToRandomLocation(float speedInS) {
    MoveTo(GameInstance.Instance.uiManager.InPlayController.FindRandomLocationInPlayGround(), speedInS);
  }

  public void MoveTo(Vector3 targetLocation, float speedInS, bool needToClamp = true) {
    TargetLocation = targetLocation;
    if (needToClamp) {
      TargetLocation = GameInstance.Instance.uiManager.InPlayController.ClampInPlayGround(TargetLocation, 20.0f, 20.0f);
    }
    SpeedInS = speedInS;

    CurrentStatus = Status.Moving;
  }

  public void Stop() {
    CurrentStatus = Status.Stop;
  }
  #endregion
}
