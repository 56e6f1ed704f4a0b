/*
 * Base status with no finite duration, so it stays on the stack until a reset.
 */
using UnityEngine;

public class PlayerStatusNormal : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Normal;
        }
    }

    public override void Initialize()
    {
        base.Initialize();
    }
}
