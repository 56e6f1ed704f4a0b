/*
 * Short-lived dust puff. Create places it at a world position, with no rotation, under the goat
 * dust emitter root. MainCoroutine shows frames 0, 1 and 2 for 6/60 = 0.1 s each and then destroys
 * it, about 0.3 s in total. It reports TrapType.Invalid, and this file neither registers nor
 * unregisters it with the trap container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrapDust : TrapBaseMovable {
    public override TrapType TrapType
    {
        get { return TrapType.Invalid; }
    }

    public static TrapDust Create(Vector3 worldPosition) {
        var instanceRoot = GameInstance.Instance.uiManager.InPlayController.TrapContainer.GoatDustEmitting.gameObject;
        var newInstance = CommonProcedure.CreateInstanceUnder<TrapDust>(
            instanceRoot: instanceRoot,
            template: GameInstance.Instance.uiManager.InPlayController.TrapContainer.TemplateDustParticle);
        newInstance.gameObject.SetActive(true);

        newInstance.transform.position = worldPosition;
        newInstance.transform.localRotation = Quaternion.identity;

        newInstance.ActivateTrap();
        return newInstance;
    }

    private void ActivateTrap() {
        StartCoroutine(MainCoroutine());
    }

    private IEnumerator MainCoroutine() {
        AnimController.StartAnimationWithSingleImage(0);
        yield return new WaitForSeconds(6.0f / 60.0f);
        AnimController.StartAnimationWithSingleImage(1);
        yield return new WaitForSeconds(6.0f / 60.0f);
        AnimController.StartAnimationWithSingleImage(2);
        yield return new WaitForSeconds(6.0f / 60.0f);
        Destroy(gameObject);
    }
}
