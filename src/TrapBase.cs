/*
 * Base for every trap component. It holds the hit flag that HitByPlayer sets and subclass
 * coroutines poll, answers type and collision queries, toggles the 2D collider when one exists,
 * and unregisters the trap from the trap container.
 */
using UnityEngine;
using UnityEngine.UI;

// 敵・アイテム・エフェクトなど、全てのトラップのベースクラス
public abstract class TrapBase : MonoBehaviour {
    protected bool isHitByPlayer = false;

    public abstract TrapType TrapType {
        get;
    }

    public abstract bool CanBeCollidedByPlayer {
        get;
    }

    public virtual bool IsEnemy() { return true; }

    public virtual bool IsItem() { return false; }

    public virtual bool IsEffect() { return false; }

    protected void SetEnableCollider(bool isEnabled) {
        var collider = GetComponent<Collider2D>();
        if (collider != null) {
            collider.enabled = isEnabled;
        }
    }

    public bool IsHitByPlayer {
        get { return isHitByPlayer; }
    }

    public virtual void HitByPlayer() {
        isHitByPlayer = true;
    }

    /// <summary>
    /// Returns false to report that nothing moved; TrapBaseMovable overrides it to move the trap
    /// and return true.
    /// </summary>
    public virtual bool PushBack(Vector3 direction, float distance) {
        // 基本的には動かない
        return false;
    }

    protected virtual void UnregisterMeFromTrapContainer() {
        GameInstance.Instance.uiManager.InPlayController.TrapContainer.UnregisterTrap(this);
    }

    public virtual void IAmBeingDestroyed() { }
}
