/*
 * Plays every sprite in SpriteList in order, using indices 0 to n-1 built in Awake, and starts on
 * its own in Start when IsInitialStarting is set.
 */
using UnityEngine;

public class AnimControllerSimple : AnimControllerBase {
  [HideInInspector]
  public int[] frameIndices;

  public bool IsInitialStarting = true;

  void Awake() {
    frameIndices = new int[SpriteList.Length];
    for (int i = 0; i < frameIndices.Length; ++i) {
      frameIndices[i] = i;
    }
  }

  void Start() {
    if (IsInitialStarting) {
      StartAnimation(frameIndices);
    }
  }

  public void StartAnimation() {
    StartAnimation(frameIndices);
  }
}
