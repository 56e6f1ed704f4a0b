/*
 * Dead never times out and blocks movement until ResetAllStatus clears the stack on Continue or a
 * new game.
 */
using UnityEngine;

public class PlayerStatusDead : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Dead;
        }
    }

    public override float GetDuration()
    {
        return float.MaxValue;
    }

    public override bool CanMove()
    {
        return false;
    }
}
