/*
 * While guard mode lasts, keeps GuardImage white, then fades it toward red over the final two
 * seconds. With 1 s left the color is (1, 0.5, 0.5), and the coroutine ends when guard ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class PlayerAnimControllerGuard : PlayerAnimControllerBase {
  public Image GuardImage;
  protected override void OnAnimationStarted() {
    StartCoroutine(ColorAnimationCoroutine());
  }

  IEnumerator ColorAnimationCoroutine() {
    PlayerStatusController controller = GameInstance.Instance.uiManager.InPlayController.playerController.StatusController;
    while (true) {
      if (!controller.IsGuard) {
        yield break;
      }

      float time = controller.GuardModeRemainedInS;
      if (time > 2.0f) {
        GuardImage.color = Color.white;
      } else {
        float ratio = time / 2.0f;
        GuardImage.color = new Color(1.0f, ratio, ratio);
      }

      yield return 0;
    }
  }
}
