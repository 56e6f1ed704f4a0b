/*
 * Guard starts at 5 s and is lengthened by 5 s per extra pickup; while it is present, hits cost no
 * life and its remaining time shows as GuardModeRemainedInS.
 */
using UnityEngine;

public class PlayerStatusGuard : PlayerStatusBase
{
    private const float SingleGuardExtentionInS = 5.0f;

    private float currentDurationInS = SingleGuardExtentionInS;

    public override PlayerStatus CurrentStatus
    {
        get
        {
            return PlayerStatus.Guard;
        }
    }

    public void ExtendGuardMode()
    {
        currentDurationInS += SingleGuardExtentionInS;
    }

    public override float GetDuration()
    {
        return currentDurationInS;
    }

    public override bool IsGuardMode()
    {
        return true;
    }

    public override void Initialize()
    {
        base.Initialize();
        // Reset so a pooled guard does not keep earlier extensions.
        currentDurationInS = SingleGuardExtentionInS;
    }
}
