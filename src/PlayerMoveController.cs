/*
 * Moves the player by dragging. A press anchors the start position, each drag sets a target from
 * the pointer's offset, and FixedUpdate applies that target to the local position.
 * PlayerController.StatusController decides whether drags move the player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMoveController : MonoBehaviour
{
    public PlayerController PlayerController;

    [HideInInspector] public bool isPointerDown = false;
    private Vector3 nextMoveLocalPosition;

    [HideInInspector] public Vector3 downStartPosition = Vector3.zero;
    private Vector2 pointerPressPosition;

    public float BackgroundMoveScale = 1.5f;

    void FixedUpdate()
    {
        // The position changes only here, at the physics step, taking the last target set by
        // OnDrag or ResetPosition.
        transform.localPosition = nextMoveLocalPosition;
    }

    public void ResetPosition()
    {
        nextMoveLocalPosition = Vector3.zero;
    }

    public void OnPointerDown(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;
        if (pointerData == null)
        {
            return;
        }

        isPointerDown = true;
        downStartPosition = transform.localPosition;
        pointerPressPosition = pointerData.pressPosition;
    }

    public void OnPointerUp(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;
        if (pointerData == null)
        {
            return;
        }

        isPointerDown = false;
    }

    public void OnDrag(BaseEventData data)
    {
        PointerEventData pointerData = data as PointerEventData;
        if (pointerData == null)
        {
            return;
        }

        if(PlayerController.StatusController.CanMove == false)
        {
            // While movement is blocked, the anchor follows the pointer, so when movement returns
            // the player does not jump by the distance dragged in the meantime.
            pointerPressPosition = pointerData.position; // ready to next drag
            downStartPosition = transform.localPosition;
            return;
        }

        Vector3 start = Camera.main.ScreenToWorldPoint(new Vector3(pointerPressPosition.x, pointerPressPosition.y, 0));
        Vector3 current = Camera.main.ScreenToWorldPoint(new Vector3(pointerData.position.x, pointerData.position.y, 0));
        Vector3 dragDistance = current - start;

        dragDistance.z = 0;
        // The world-space drag is scaled by BackgroundMoveScale, so with the default 1.5 a 20-unit
        // drag moves the player 30 units; the result is then clamped into the play ground.
        dragDistance *= BackgroundMoveScale;

        nextMoveLocalPosition = downStartPosition + dragDistance;

        nextMoveLocalPosition = GameInstance.Instance.uiManager.InPlayController.ClampInPlayGround(nextMoveLocalPosition);
    }
} // public class PlayerMoveController : MonoBehaviour
