/*
 * Runs one play session for the player object. It counts play time and stage level each frame, and
 * turns trigger contacts with traps and items into damage, status changes, gems and floating
 * numbers. It also handles death, the game-over record and the continue choices. Guard, scale and
 * movement come from StatusController, so hit handling asks IsGuard before applying damage. A
 * session needs InitializeForNewGame and then StartGame, and Update counts nothing until isStarted
 * is set. At zero life DecreaseLife settles the account, and a coroutine opens the game-over
 * dialog, whose result leads to the title screen or to Continue, directly or after an ad.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set from InitialLife on a new game and on Continue; red apples add one with no cap, and
    /// unguarded hits take one.
    /// </summary>
    [HideInInspector] public int CurrentLife = 0;
    public int InitialLife = 3;
    /// <summary>
    /// Seconds of play. It grows only while started, not game over and not suspended, and Continue
    /// does not reset it, so a continued run keeps adding to it.
    /// </summary>
    [HideInInspector] public double playingTimeInS = 0.0;
    /// <summary>
    /// Account skull count at the start of the run, used as the baseline in the game-over record.
    /// </summary>
    [HideInInspector] public int StartingSkullCount = 0;
    /// <summary>
    /// Gems picked up since the last deposit; DecreaseLife adds them to the account at death and
    /// zeroes the count.
    /// </summary>
    [HideInInspector] public int GemAcquisitionCount = 0;

    public PlayerStatusController StatusController;
    public PlayerAnimController AnimController;
    public PlayerMoveController MoveController;
    public TrapsContainer TrapContainer;

    private bool isGameOver = false;
    public bool IsContinuedByGem = false;
    public bool IsContinuedByAds = false;

    /// <summary>
    /// Set to 1 by InitializeForNewGame and raised by Update each time the level's TimeToNextLv
    /// passes.
    /// </summary>
    [HideInInspector] public int stageLevel = 0;
    [HideInInspector] public float elapsedInCurrentStageLv = 0.0f;

    [HideInInspector] public bool isStarted = false;
    [HideInInspector] public bool isGameInSuspended = false;

    public bool IsGameOver
    {
        get
        {
            return isGameOver;
        }
    }

    void Update()
    {
        // check scale
        float currentScale = transform.localScale.x;
        // Only the x scale is compared; a change in StatusController.PlayerScale, such as 0.6
        // while Mini is active, is copied to x and y with z kept at 1.
        if (StatusController.PlayerScale != currentScale)
        {
            currentScale = StatusController.PlayerScale;
            transform.localScale = new Vector3(currentScale, currentScale, 1);
        }

        // playing time count
        if (isStarted)
        {
            if (IsGameOver == false && isGameInSuspended == false)
            {
                playingTimeInS += Time.deltaTime;   
            }

            // Nothing below runs after game over, so the stage level freezes along with play time.
            if (IsGameOver)
            {
                return;
            }

            // timely gem
            elapsedInCurrentStageLv += Time.deltaTime;
            LvToMaxTrapSpec spec = GameInstance.Instance.LvToMaxTraps.FindSpec(stageLevel);
            // When the current level's time is used up, the level rises and its timer restarts
            // from zero; only the step into level 2 creates a gem.
            if (elapsedInCurrentStageLv >= spec.TimeToNextLv)
            {
                stageLevel++;
                elapsedInCurrentStageLv = 0.0f;
                if (stageLevel == 2)
                {
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.GemCreated);
                    TrapItemGem.Create(false);
                }
            }
        }
    } // void Update()

    void OnApplicationPause(bool pauseState)
    {
        // The flag only pauses the play time counter in Update; the stage timer is not gated by
        // it.
        if (pauseState)
        {
            isGameInSuspended = true;
        }
        else
        {
            isGameInSuspended = false;
        }
    }

    /// <summary>
    /// Restores life, statuses, counters and level 1 for a fresh run but leaves isStarted false, so
    /// Update counts no time until StartGame.
    /// </summary>
    public void InitializeForNewGame()
    {
        CurrentLife = InitialLife;
        playingTimeInS = 0.0;
        isGameOver = false;
        StatusController.ResetAllStatus();
        StartingSkullCount = GameInstance.Instance.Account.GetSkullCount();
        GemAcquisitionCount = 0;
        stageLevel = 1;
        elapsedInCurrentStageLv = 0.0f;
        IsContinuedByGem = false;
        IsContinuedByAds = false;

        isStarted = false;
    }

    public void StartGame()
    {
        isStarted = true;
        // Play time is zeroed again here, so time between the two calls is never counted.
        playingTimeInS = 0.0;
    }

    public int GetCurrentLife()
    {
        return CurrentLife;
    }

    public double GetPlayingTimeInS()
    {
        return playingTimeInS;
    }

    //------------------------------------------------------ trap & item handling

    void OnTriggerEnter2D(Collider2D other)
    {
        // Contacts after death are ignored, and colliders without a TrapBase are skipped.
        if (IsGameOver)
        {
            return;
        }

        TrapBase trap = other.gameObject.GetComponent<TrapBase>();
        if (trap == null)
        {
            return;
        }

        if (trap.IsEnemy())
        {
            switch (trap.TrapType)
            {
                case TrapType.Fire:
                    // Guard makes fire and ice contacts do nothing at all, with no sound or
                    // effect.
                    if (StatusController.IsGuard)
                    {
                        break;
                    }

                    // Damage applies only when not already burning, so staying in fire costs one
                    // life per 3 s OnFire span rather than one per contact.
                    if (StatusController.HasStatus(PlayerStatus.OnFire) == false)
                    {
                        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByFire);
                        EffectHit.Create(transform.position);
                        StatusController.PushStatus(PlayerStatus.OnFire);
                        AddDamageIfNoGuard(trap,1);
                    }
                    break;

                case TrapType.Ice:
                    if (StatusController.IsGuard)
                    {
                        break;
                    }

                    // Ice costs no life; it pushes Iced, which blocks movement for 3 s.
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByIce);
                    EffectHit.Create(transform.position);
                    StatusController.PushStatus(PlayerStatus.Iced);
                    break;

                // Arrows are consumed through HitByPlayer and hurt unless guarded; they give no
                // gem.
                case TrapType.Arrow:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);
                    EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    trap.HitByPlayer();
                    AddDamageIfNoGuard(trap, 1);
                    break;

                case TrapType.Goat:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);
                    EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    trap.HitByPlayer();
                    AddDamageIfNoGuard(trap, 1);
                    // Under guard the hit costs no life and the goat leaves a reward gem; rats and
                    // skeletons follow the same pattern.
                    if (StatusController.IsGuard)
                    {
                        CreateMonsterRewardGem(trap.transform.position);
                    }
                    break;

                case TrapType.Lion:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);
                    EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    AddDamageIfNoGuard(trap, 1);
                    // A guarded lion is hit and leaves a gem; an unguarded one costs a life and,
                    // instead of being hit, is pushed away along the line from the player with
                    // strength 80.
                    if (StatusController.IsGuard)
                    {
                        CreateMonsterRewardGem(trap.transform.position);
                        trap.HitByPlayer();
                    } 
                    else
                    {
                        trap.PushBack(trap.transform.position - transform.position, 80.0f); // back
                    }
                    break;

                case TrapType.Rabbit:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);

                    TrapRabbit rabbit = trap as TrapRabbit;
                    // A transformed rabbit hurts like the other monsters, and under guard it
                    // leaves three gems: at its position and 40 units to the right and above, each
                    // then mirrored away from the player.
                    if (rabbit.IsTransformed) // attack
                    {
                        EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                        trap.HitByPlayer();
                        if (StatusController.IsGuard)
                        {
                            CreateMonsterRewardGem(trap.transform.position);
                            CreateMonsterRewardGem(trap.transform.position + new Vector3(40.0f, 0.0f, 0.0f));
                            CreateMonsterRewardGem(trap.transform.position + new Vector3(0.0f, 40.0f, 0.0f));
                        }
                        AddDamageIfNoGuard(trap, 1);

                    }
                    else
                    {
                        // An untransformed rabbit never costs life; it is only touched, and it
                        // gives one gem under guard.
                        if (StatusController.IsGuard)
                        {
                            CreateMonsterRewardGem(trap.transform.position);        
                        }

                        rabbit.TouchByPlayer();
                        EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    }
                    break;

                case TrapType.Rat:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);
                    EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    trap.HitByPlayer();
                    AddDamageIfNoGuard(trap, 1);

                    if (StatusController.IsGuard)
                    {
                        CreateMonsterRewardGem(trap.transform.position);
                    }
                    break;

                case TrapType.Skeleton:
                    GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.DamagedByHit);
                    EffectHit.Create(CommonProcedure.CalculateWorldPosBetween(gameObject, other));
                    trap.HitByPlayer();
                    AddDamageIfNoGuard(trap, 1);

                    if (StatusController.IsGuard)
                    {
                        CreateMonsterRewardGem(trap.transform.position);
                    }
                    break;
            }
        }
        else if (trap.IsItem())
        {
            // An item already hit is ignored, so a second trigger contact cannot collect it twice;
            // the pickup status is skipped while guarded.
            if (trap.IsHitByPlayer == false)
            {
                if (StatusController.IsGuard == false)
                {
                    StatusController.PushStatus(PlayerStatus.PickUpItem);
                }

                switch (trap.TrapType)
                {
                    case TrapType.ItemGem:
                        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.GetGem);
                        GemAcquisitionCount++;
                        TrapItemGem gem = trap as TrapItemGem;
                        // Picking up a gem that is not single-shot schedules another gem one
                        // second later.
                        if (gem.IsSingleShotGem == false)
                        {
                            StartCoroutine(CreateTimelyGem());
                        }
                        break;

                    case TrapType.ItemRedApple:
                        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.GetHeart);
                        // Life has no upper bound here, and the +1 text uses the heal color.
                        CurrentLife++;
                        AddDamageTextEffect(1);
                        break;

                    case TrapType.ItemGreenApple:
                        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.StatusMini);
                        StatusController.PushStatus(PlayerStatus.Mini);
                        break;

                    case TrapType.ItemYellowApple:
                        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.StatusGuard);
                        // A second guard pickup extends the running guard instead of stacking one;
                        // see PushStatus.
                        StatusController.PushStatus(PlayerStatus.Guard);
                        break;
                }

                trap.HitByPlayer(); // remove from TrapActivated
            }
        }

    } // OnTriggerEnter2D()

    IEnumerator CreateTimelyGem()
    {
        yield return new WaitForSeconds(1.0f);
        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.GemCreated);
        TrapItemGem.Create(false);
    }

    void AddDamageTextEffect(int value)
    {
        Vector3 pos = transform.position;
        pos.y += 60.0f;
        EffectDamageCount.Create(pos, value);
    }

    void CreateMonsterRewardGem(Vector3 trapPos)
    {
        // Mirrors the trap position away from the player, pos = 2 × trap − player, then clamps it
        // into the play ground; with the player at (0,0) and a trap at (30,10), the gem goes to
        // (60,20).
        Vector3 diff = trapPos - transform.position;
        Vector3 pos = trapPos + diff;
        pos = GameInstance.Instance.uiManager.InPlayController.ClampInPlayGround(pos);
        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.GemCreated);
        TrapItemGem.Create(true, pos);
    }

    void AddDamageIfNoGuard(TrapBase srcTrap, int amount)
    { 
        // While guarded nothing happens. Otherwise each call shows Damaged for 0.5 s, removes one
        // life and shows -1, and the lost life may end the game.
        if (StatusController.IsGuard == false)
        {
            StatusController.PushStatus(PlayerStatus.Damaged);
            DecreaseLife();
            AddDamageTextEffect(-1);
        }   
    }

    //------------------------------------------------------ end of trap & item handling


    public static string ConvertPlayingTimeToString(double playingTimeInS)
    {
        // Hundredths come from truncating milliseconds divided by 10; 3725.456 s gives "1h
        // 02:05:45" and 125.5 s gives "02:05:50".
        TimeSpan timeSpan = TimeSpan.FromSeconds(playingTimeInS);
        int hundredths = (int)(timeSpan.Milliseconds / 10.0f);
        if (timeSpan.Hours > 0)
        {
            return string.Format("{0}h {1:00}:{2:00}:{3:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, hundredths);
        }
        else
        {
            return string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Minutes, timeSpan.Seconds, hundredths);
        }
    }

    void DecreaseLife()
    {
        CurrentLife--;
        // Only the step to zero or below ends the game: the BGM fades, emitting stops, and game
        // over is set so further contacts and stage timing stop, while Dead blocks movement.
        if (CurrentLife <= 0)
        {
            GameInstance.Instance.GlobalObjects.Sound.FadeOutBgm(0.5f);
            GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.StatusDead);
            GameInstance.Instance.uiManager.InPlayController.TrapContainer.StartEmitter(false);
            isGameOver = true;
            StatusController.PushStatus(PlayerStatus.Dead);

            // record processing
            LayerNormalGameOver.Record newRecord = new LayerNormalGameOver.Record();
            newRecord.NewRecord = GetPlayingTimeInS();
            // A new best record earns one extra gem, added before the gem count is deposited.
            newRecord.IsBestRecord = GameInstance.Instance.Account.CanOverwriteBestRecord(GetPlayingTimeInS());
            if (newRecord.IsBestRecord)
            {
                GemAcquisitionCount++;
            }
            newRecord.OldBestRecord = GameInstance.Instance.Account.GetBestRecord();
            newRecord.StartingSkull = StartingSkullCount;
            // EndSkull is the starting count plus the fixed per-play award, the same amount added
            // to the account next.
            newRecord.EndSkull = StartingSkullCount + SharedConstants.SkullAquisionAfterPlay;
            GameInstance.Instance.Account.IncreaseSkullCount(SharedConstants.SkullAquisionAfterPlay);
            GameInstance.Instance.Account.IncreaseGem(GemAcquisitionCount);
            // The gem counter is zeroed after the deposit, so the gems are not paid again on a
            // later death after Continue.
            GemAcquisitionCount = 0;
            GameInstance.Instance.Account.SaveToFile();

            StartCoroutine(GameOverCoroutine(newRecord));
        }
    }

    IEnumerator GameOverCoroutine(LayerNormalGameOver.Record record)
    {
        // After 1.5 s the play ground is cleared and the record dialog opens, and
        // DialogClosedHandler receives its close.
        yield return new WaitForSeconds(1.5f);
        GameInstance.Instance.uiManager.InPlayController.ClearPlayGround();

        // Dialog
        LayerNormalGameOver dialog = LayerNormalGameOver.Create(record);
        if (dialog != null)
        {
            dialog.Open(DialogClosedHandler, null);
        }
    } // IEnumerator GameOverCoroutine(LayerNormalGameOver.Record record)

    public void Continue()
    {
        // Resetting statuses removes Dead and leaves Normal; play time and stage level are kept,
        // so the run and its timer resume where they stopped.
        StatusController.ResetAllStatus();
        isGameOver = false;
        GemAcquisitionCount = 0;
        CurrentLife = InitialLife;
        // The skull baseline is re-read, so it already includes the award paid at the previous
        // death.
        StartingSkullCount = GameInstance.Instance.Account.GetSkullCount();
        GameInstance.Instance.uiManager.InPlayController.TrapContainer.RestartEmitting();
        GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.BgmField);
    }

    /// <summary>
    /// Click shield shown while an ad plays; it is kept so only one is opened and so
    /// AdShowResultHandler can close it.
    /// </summary>
    SimpleClickShield clickshield = null;

    void DialogClosedHandler(UiWindow win)
    {
        LayerNormalGameOver dialog = win as LayerNormalGameOver;
        if (dialog == null)
        {
            return;
        }

        switch (dialog.Result)
        {
            case LayerNormalGameOver.CloseResult.Normal:
                GameInstance.Instance.uiManager.InPlayController.ClearPlayGround();
                GameInstance.Instance.uiManager.Contents.SetCanvasReady(ContentsManager.MainContentsType.TitleScene);
                break;

            case LayerNormalGameOver.CloseResult.ContinueByAds:
                {
                    IsContinuedByAds = true;

                    // The null check keeps a repeated close from opening a second shield before
                    // the ad result arrives.
                    if(clickshield == null)
                    {
                        clickshield = SimpleClickShield.ShowDialog();
                    }
                    GameInstance.Instance.GlobalObjects.UnityAds.ShowAd(AdShowResultHandler);
                }
                break;

            case LayerNormalGameOver.CloseResult.ContinueByGem:
                IsContinuedByGem = true;
                // The required gems are taken from the account before Continue resets the run.
                GameInstance.Instance.Account.IncreaseGem(-SharedConstants.RequiredGemToContinue);
                Continue();
                break;
        }
    }

    void AdShowResultHandler(ShowResult result)
    {
        // The shield is closed on every ad result. Only a finished ad continues the run, and any
        // other result returns to the title screen like a normal close.
        if(clickshield != null)
        {
            clickshield.Close();
            clickshield = null;
        }

        switch(result)
        {
            case ShowResult.Finished:
                Continue();
                break;

            default:
                GameInstance.Instance.uiManager.InPlayController.ClearPlayGround();
                GameInstance.Instance.uiManager.Contents.SetCanvasReady(ContentsManager.MainContentsType.TitleScene);
                break;
        }
    }
} // public class PlayerController : MonoBehaviour
