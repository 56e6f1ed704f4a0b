/*
 * Plays its sprites and sets the image color back to white on each start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimControllerNormal : PlayerAnimControllerBase {
  protected override void OnAnimationStarted() {
    TargetImage.color = Color.white;
  }
}
