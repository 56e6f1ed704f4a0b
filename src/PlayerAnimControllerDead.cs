/*
 * On start, darkens the image to grey over one second and pulses its scale to 1.5 and back in two
 * half-second tweens. It also spins the image for one second, then resets its rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class PlayerAnimControllerDead : PlayerAnimControllerBase {
  protected override void OnAnimationStarted() {
    StartCoroutine(AnimCoroutine());
  }

  IEnumerator AnimCoroutine() {
    HOTween.To(TargetImage, 1.0f, new TweenParms().Prop("color", new Color(0.7f, 0.7f, 0.7f, 1.0f)));
    HOTween.To(TargetImage.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).OnComplete(() => {
      HOTween.To(TargetImage.gameObject.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one));
    }));

    float elapsedInS = 0.0f;
    // 360 / 0.75 = 480 degrees per second, one turn every 0.75 s; the spin reaches about 480
    // degrees before rotation snaps back to identity.
    const float angularSpeedInS = 360.0f * (1.0f / 0.75f);
    while (true) {
      elapsedInS += Time.deltaTime;

      if (elapsedInS > 1.0f) {
        break;
      }

      float angle = angularSpeedInS * elapsedInS;
      TargetImage.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
      yield return 0;
    }
    TargetImage.gameObject.transform.localRotation = Quaternion.identity;
  }
}
