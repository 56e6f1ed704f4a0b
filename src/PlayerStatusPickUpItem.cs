/*
 * Brief 0.2 s marker pushed on unguarded item pickups; it changes no movement or scale flag.
 */
using UnityEngine;

public class PlayerStatusPickUpItem : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.PickUpItem;
        }
    }

    public override float GetDuration()
    {
        return 0.2f;
    }

    public override void Initialize()
    {
        base.Initialize();
    }
}
