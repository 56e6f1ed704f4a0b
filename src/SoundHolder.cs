/*
 * Plays game audio by mapping each SfxType to an AudioSource assigned in the inspector.
 * MakeSoundInstance is the single entry point: for the two background tracks it stops whatever
 * track is playing and records the new one in ActiveBgm, while effects just play their own source.
 * FadeOutBgm hands ActiveBgm to the FadeOutVolume coroutine and clears it. The coroutine stops
 * early if that same track becomes active again, so restarting the music cancels a fade that is
 * still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundHolder : MonoBehaviour
{
    /// <summary>
    /// Sound identifiers accepted by MakeSoundInstance. StatusDead maps to three sources, one
    /// picked at random; every other value maps to the field of the same name.
    /// </summary>
    public enum SfxType
    {
        BgmField,
        BgmTitle,
        DamagedByFire,
        DamagedByHit,
        DamagedByIce,
        DoorOpen,
        GemCreated,
        GetGem,
        GetHeart,
        StatusDead,
        StatusGuard,
        StatusMini,
        TrapArrow,
        TrapFire,
        TrapGoat,
        TrapIce,
        TrapLion1,
        TrapLion2,
        TrapSkeleton,
        UiBestRecord,
        UiClickSound1,
        UiClickSound2,
        UiClickSound3,
        UiStartButton,
        UiWindowOpen1,
        UiWindowOpen2,
    }

    public GameObject SoundInstanceBase;

    public AudioSource BgmField;
    public AudioSource BgmTitle;
    public AudioSource DamagedByFire;
    public AudioSource DamagedByHit;
    public AudioSource DamagedByIce;
    public AudioSource DoorOpen;
    public AudioSource GemCreated;
    public AudioSource GetGem;
    public AudioSource GetHeart;
    public AudioSource StatusDead1;
    public AudioSource StatusDead2;
    public AudioSource StatusDead3; 
    public AudioSource StatusGuard;
    public AudioSource StatusMini;
    public AudioSource TrapArrow; 
    public AudioSource TrapFire; 
    public AudioSource TrapGoat; 
    public AudioSource TrapIce; 
    public AudioSource TrapLion1; 
    public AudioSource TrapLion2; 
    public AudioSource TrapSkeleton; 
    public AudioSource UiBestRecord;
    public AudioSource UiClickSound1;
    public AudioSource UiClickSound2;
    public AudioSource UiClickSound3;
    public AudioSource UiStartButton;
    public AudioSource UiWindowOpen1;
    public AudioSource UiWindowOpen2;

    /// <summary>
    /// The background track now playing, or null after FadeOutBgm. Only the Bgm cases of
    /// MakeSoundInstance set it.
    /// </summary>
    [HideInInspector]
    public AudioSource ActiveBgm = null;

    private float elapsedInS;

    private System.Random random = new System.Random();

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Picks the source for sfxType, plays it, sets its volume and returns it so the caller can
    /// stop or adjust it. Every source plays at volume 1 except DoorOpen, which plays at 0.5.
    /// </summary>
    public AudioSource MakeSoundInstance(SfxType sfxType)
    {
        AudioSource source = null; float volume = 1f;

        switch (sfxType)
        {
            // Stopping the previous track first means this method keeps at most one background
            // track running.
            case SfxType.BgmField:
                if (ActiveBgm != null)
                {
                    ActiveBgm.Stop();
                }
                ActiveBgm = this.BgmField;
                ActiveBgm.Play();
                source = ActiveBgm;
                break;
            case SfxType.BgmTitle:
                if (ActiveBgm != null)
                {
                    ActiveBgm.Stop();
                }
                ActiveBgm = this.BgmTitle;
                ActiveBgm.Play();
                source = ActiveBgm;
                break;
            case SfxType.DamagedByFire:
                source = this.DamagedByFire;
                break;
            case SfxType.DamagedByHit:
                source = this.DamagedByHit;
                break;
            case SfxType.DamagedByIce:
                source = this.DamagedByIce;
                break;
            case SfxType.DoorOpen:
                source = this.DoorOpen; volume = 0.5f;
                break;
            case SfxType.GemCreated:
                source = this.GemCreated; 
                break;
            case SfxType.GetGem:
                source = this.GetGem;
                break;
            case SfxType.GetHeart:
                source = this.GetHeart;
                break;
            case SfxType.StatusDead:
                // Next() is never negative, so the remainder is 0, 1 or 2 and maps onto one of the
                // three death sounds; for example, 7 % 3 = 1 picks StatusDead2.
                int selected = random.Next() % 3;
                switch (selected)
                {
                    case 0:
                        source = this.StatusDead1;
                        break;
                    case 1:
                        source = this.StatusDead2;
                        break;
                    case 2:
                        source = this.StatusDead3;
                        break;
                }
                break;
            case SfxType.StatusGuard:
                source = this.StatusGuard;
                break;
            case SfxType.StatusMini:
                source = this.StatusMini;
                break;
            case SfxType.TrapArrow:
                source = this.TrapArrow;
                break;
            case SfxType.TrapFire:
                source = this.TrapFire;
                break;
            case SfxType.TrapGoat:
                source = this.TrapGoat;
                break;
            case SfxType.TrapIce:
                source = this.TrapIce;
                break;
            case SfxType.TrapLion1:
                source = this.TrapLion1;
                break;
            case SfxType.TrapLion2:
                source = this.TrapLion2;
                break;
            case SfxType.TrapSkeleton:
                source = this.TrapSkeleton;
                break;
            case SfxType.UiBestRecord:
                source = this.UiBestRecord;
                break;
            case SfxType.UiClickSound1:
                source = this.UiClickSound1;
                break;
            case SfxType.UiClickSound2:
                source = this.UiClickSound2;
                break;
            case SfxType.UiClickSound3:
                source = this.UiClickSound3;
                break;
            case SfxType.UiStartButton:
                source = this.UiStartButton;
                break;
            case SfxType.UiWindowOpen1:
                source = this.UiWindowOpen1;
                break;
            case SfxType.UiWindowOpen2:
                source = this.UiWindowOpen2;
                break;
        }

        source.Play();
        // The volume is set on every call. A background track that a fade had lowered comes back
        // at full volume when it is played again.
        source.volume = volume;

        return source;
    }

    /// <summary>
    /// Fades out the current background track over roughly durationInS seconds. It does nothing
    /// when no track is active.
    /// </summary>
    public void FadeOutBgm(float durationInS = 0.5f)
    {
        if (ActiveBgm == null)
        {
            return;
        }

        StartCoroutine(FadeOutVolume(ActiveBgm, durationInS));

        // Clearing ActiveBgm lets the coroutine tell a later restart of the same track apart from
        // the fade it is running.
        ActiveBgm = null;
    }

    /// <summary>
    /// Lowers the volume by 0.1 each time more than a tenth of durationInS has passed. With the
    /// default 0.5 s the step comes every 0.05 s, so a source at volume 1 needs ten steps, about
    /// half a second. Frame time beyond the interval is dropped when the timer resets, so slow
    /// frames make the fade longer.
    /// </summary>
    IEnumerator FadeOutVolume(AudioSource source, float durationInS)
    {
        if (source == null)
        {
            yield break;
        }

        float elapsedInS = 0;
        float intervalInS = durationInS / 10;

        while (true)
        {
            elapsedInS += Time.deltaTime;
            if (elapsedInS > intervalInS)
            {
                elapsedInS = 0;
                source.volume -= 0.1f;
                // The coroutine ends once the volume is used up. The source is not stopped, only
                // silenced.
                if (source.volume <= 0)
                {
                    yield break;
                }
            }

            yield return 0;

            // This is checked after each frame's yield. If MakeSoundInstance has made this source
            // the active track again, the fade ends so the restarted music is not lowered.
            if (source == ActiveBgm)
            {
                yield break; // the same music started again
            }
        }
    }
}
