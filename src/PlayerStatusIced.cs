/*
 * Iced blocks movement for 3 s, and during that time drags only move the anchor.
 */
using UnityEngine;

public class PlayerStatusIced : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Iced;
        }
    }

    public override float GetDuration()
    {
        return 3.0f;
    }

    public override bool CanMove()
    {
        return false;
    }

    public override void Initialize()
    {
        base.Initialize();
    }
}
