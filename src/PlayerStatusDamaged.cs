/*
 * Short 0.5 s status pushed on every unguarded hit; it changes no movement or scale flag.
 */
using UnityEngine;

public class PlayerStatusDamaged : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Damaged;
        }
    }

    public override float GetDuration()
    {
        return 0.5f;
    }

    public override void Initialize()
    {
        base.Initialize();  
    }
}
