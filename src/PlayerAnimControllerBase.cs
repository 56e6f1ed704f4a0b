/*
 * One animation per player status, playing all of SpriteList in order. StartAnimation with no
 * arguments restarts from the first sprite and then calls the OnAnimationStarted hook for
 * subclasses. Automatic start is off by default.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class PlayerAnimControllerBase : AnimControllerBase {
  [HideInInspector]
  public bool IsInitialStarting = false;

  [HideInInspector]
  public int[] frameIndices;

  public PlayerStatus ControllerType;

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
    OnAnimationStarted();
  }

  protected virtual void OnAnimationStarted() {}
}
