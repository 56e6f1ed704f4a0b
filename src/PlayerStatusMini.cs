/*
 * Mini lasts 5 s and asks for scale 0.6, which PlayerController copies onto the transform.
 */
using UnityEngine;

public class PlayerStatusMini : PlayerStatusBase
{
    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Mini;
        }
    }

    public override float GetDuration()
    {
        return 5.0f;
    }

    public override void Initialize()
    {
        base.Initialize();
    }

    public override float CharacterScale()
    {
        return 0.6f;
    }
}
