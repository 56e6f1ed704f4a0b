/*
 * Shows a hit flash at a world position that waits until its lifetime runs out, then fades,
 * shrinks and destroys itself. Create builds it from the container's template and sets status
 * Waiting; UpdateChild watches the lifetime and starts the exit.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EffectHit : TrapBaseMovable
{
    public enum Status : int { Waiting, Leaving, None }
    private int[] AnimWaiting = new int[1];
    public Status CurrentStatus = Status.None;

    public override TrapType TrapType
    {
        get
        {
            return TrapType.EffectHit;
        }
    }

    public override bool IsEffect()
    {
        return true;
    }

    public override bool IsEnemy()
    {
        return false;
    }

    public static EffectHit Create(Vector3 worldPos)
    {
        EffectHit effect = CommonProcedure.CreateInstanceUnder<EffectHit>(
            GameInstance.Instance.uiManager.InPlayController.TrapContainer.HitEffectBase,
            GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateEffectHit);

        effect.gameObject.SetActive(true);
        effect.transform.position = worldPos;
        
        effect.ActivateTrap();

        return effect;
    }

    private void ActivateTrap()
    {
        CurrentStatus = Status.Waiting;
        AnimController.StartAnimation(AnimWaiting, -1.0f, true);
    }

    protected override void UpdateChild()
    {
        // The Leaving check starts the exit tweens only on the first update after timeout, not on
        // every later update.
        if (IsLifeTimeOut() && CurrentStatus != Status.Leaving)
        {
            CurrentStatus = Status.Leaving;

            // Destroy is tied to the completion of the 0.2 s fade to transparent, not to the 0.5 s
            // shrink.
            HOTween.To(AnimController.TargetImage, 0.2f,
                new TweenParms().Prop("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)).Ease(EaseType.EaseInQuad).OnComplete(
                    () => { Destroy(gameObject); }));

            HOTween.To(transform, 0.5f,
                new TweenParms().Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f)));
        }
    }
}
