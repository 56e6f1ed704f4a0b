/*
 * Turns the object to face its recent direction of travel. Each fixed step measures the change in
 * position; moves longer than 2 units go into a queue of at most five, and the object turns toward
 * their average. Clear resets both the baseline and the history.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharDirectionController : MonoBehaviour {
  [HideInInspector]
  public GameObject TargetChar;

  public float AngleAdjustmentInDegree = 0.0f;

  public bool IsEnabled
  {
    get;
    set;
  }

  private Vector3 lastLocation;
  private Queue<Vector3> locationTracker = new Queue<Vector3>();

  void Awake() {
    TargetChar = gameObject;
    IsEnabled = true;
  }

  void Start() {
    lastLocation = TargetChar.transform.localPosition;
  }

  public Vector3 GetAverageDirection() {
    if (locationTracker.Count == 0) {
      return Vector3.zero;
    }

    float x = 0.0f;
    float y = 0.0f;
    foreach (Vector3 direction in locationTracker) {
      x += direction.x;
      y += direction.y;
    }
    x /= locationTracker.Count;
    y /= locationTracker.Count;
    return new Vector3(x, y, 0.0f);
  }

  void FixedUpdate() {
    // The baseline is updated even while disabled, so enabling again does not count movement made
    // in the meantime.
    Vector3 distance = TargetChar.transform.localPosition - lastLocation;
    lastLocation = TargetChar.transform.localPosition;

    if (!IsEnabled) {
      return;
    }

    float dist = distance.magnitude;
    if (dist > 2.0f) {
      locationTracker.Enqueue(distance);
      if (locationTracker.Count > 5) {
        locationTracker.Dequeue();
      }

      Vector3 direction = GetAverageDirection();
      // Atan2 gives 0 degrees along +x, so subtracting 90 makes a sprite facing +y point along the
      // motion; an average of (0, 5) gives 90 - 90 = 0, no rotation.
      float angle = Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x) - 90.0f + AngleAdjustmentInDegree;
      TargetChar.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
  }

  public void Clear() {
    lastLocation = TargetChar.transform.localPosition;
    locationTracker.Clear();
  }
}
