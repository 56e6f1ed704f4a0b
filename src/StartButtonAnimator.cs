/*
 * Animates the start button image. While IsNormalAnimating is set, Update steps its rotation
 * through the Angles list every IntervalInS seconds. StartStartingAnimation pauses that cycle,
 * fades the image to transparent with HOTween and spins it with growing angles for timeInS
 * seconds, then turns the cycle back on.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartButtonAnimator : MonoBehaviour
{
    public Image TargetImage;

    public float IntervalInS = 0.5f;
    public List<float> Angles;
    public bool IsNormalAnimating = true;

    private float elapsedInS;
    private int currentIndex;

    void Update()
    {
        if (IsNormalAnimating)
        {
            elapsedInS += Time.deltaTime;
            if (elapsedInS >= this.IntervalInS)
            {
                elapsedInS = 0;

                // The index wraps around; with 3 angles it runs 1, 2, 0, 1.
                currentIndex = (currentIndex + 1) % Angles.Count;
                TargetImage.transform.localRotation = Quaternion.Euler(0, 0, Angles[currentIndex]);
            }
        }
    }

    public void StartStartingAnimation(float timeInS)
    {
        StartCoroutine(StartStartingAnimationCoroutine(timeInS));
    }

    IEnumerator StartStartingAnimationCoroutine(float timeInS)
    {
        IsNormalAnimating = false;

        HOTween.To(TargetImage, timeInS,
            new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));

        float elapsedInS = 0;
        // The angle is multiplied by 1.6 each frame: 5, 8, 12.8, 20.48 and so on. The rotation
        // shown is that angle modulo 360.
        float angle = 5;
        float accelerator = 1.6f;

        while (true)
        {
            elapsedInS += Time.deltaTime;
            if (elapsedInS >= timeInS)
            {
                break;
            }

            angle *= accelerator;
            TargetImage.transform.localRotation = Quaternion.Euler(0, 0, angle);

            yield return 0;
        }

        IsNormalAnimating = true;

        yield return 0;
    }
}
