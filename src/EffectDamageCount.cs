/*
 * Spawns a floating number above a point that pops in, rises 50 units while fading out, and
 * destroys itself about 0.8 s later. Create builds the copy from the container's template, then
 * ActivateTrap starts the looping animation and the coroutine that runs the tweens and the final
 * Destroy.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EffectDamageCount : TrapBaseMovable
{
    public Text DamageText;
    public Color DamageColor;
    public Color HealColor;
    private int[] AnimWaiting = new int[1];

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

    public static EffectDamageCount Create(Vector3 worldPos, int damage)
    {
        EffectDamageCount effect = CommonProcedure.CreateInstanceUnder<EffectDamageCount>(
            GameInstance.Instance.uiManager.InPlayController.TrapContainer.HitEffectBase,
            GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateEffectDamageCount);

        effect.gameObject.SetActive(true);
        effect.transform.position = worldPos;
        effect.ActivateTrap();

        // Positive values are heals and get a plus sign and HealColor; zero and negatives print as
        // they are with DamageColor, so -1 shows "-1" and 0 shows "0".
        if (damage > 0)
        {
            effect.DamageText.text = "+" + damage.ToString();
            effect.DamageText.color = effect.HealColor;
        }
        else
        {
            effect.DamageText.text = damage.ToString();
            effect.DamageText.color = effect.DamageColor;
        }
        
        return effect;
    }

    private void ActivateTrap()
    {
        AnimController.StartAnimation(AnimWaiting, -1.0f, true);
        StartCoroutine(AnimatingCoroutine());
    }

    IEnumerator AnimatingCoroutine()
    {
        StartScaledInAnimation();

        // Waits 0.3 s after StartScaledInAnimation before the rise and fade begin.
        yield return new WaitForSeconds(0.3f);

        Vector3 toPosition = transform.localPosition;
        toPosition.y += 50.0f;

        HOTween.To(transform, 0.3f,
            new TweenParms().Prop("localPosition", toPosition).Ease(EaseType.Linear));

        HOTween.To(DamageText, 0.3f,
            new TweenParms().Prop("color", new Color(1.0f,1.0f,1.0f, 0.0f)).Ease(EaseType.Linear));

        // 0.5 s outlasts the 0.3 s tweens, so the number is fully transparent before Destroy.
        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);

        yield return 0;
    }
}
