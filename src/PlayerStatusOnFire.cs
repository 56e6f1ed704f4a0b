/*
 * Lasts 3 s; while it is present, further fire contacts cost no life.
 */
using UnityEngine;

public class PlayerStatusOnFire : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.OnFire;
        }
    }

    public override float GetDuration()
    {
        return 3.0f;
    }

    public override void Initialize()
    {
        base.Initialize();
    }
}
