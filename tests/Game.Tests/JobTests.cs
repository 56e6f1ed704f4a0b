/*
 * Drives the built game through each of its jobs. Each test starts from Game.Build or
 * Game.BuildWithAccount. It acts through Player taps, drags, key presses and Step calls that move
 * game time on, then reads the result back from the screen text that Game.Shown and Player.Look
 * give, from the game's objects, or from the account file. Most tests end by checking that
 * Debug.ErrorCount is still zero, so an error logged anywhere along the way fails them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One test for each of the game's jobs (DESIGN.md, "The game's jobs").
public class JobTests
{
    [Fact]
    public void Job01_TitleShowsTheSavedAccountAndItsMusicAfterASecond()
    {
        // BuildWithAccount saves these figures and then builds again on the same folder, so the
        // title reads them back from the account file.
        Game.BuildWithAccount(skulls: 5, gems: 12, bestRecord: 75.5);
        SoundHolder sound = GameInstance.Instance.GlobalObjects.Sound;

        Assert.Equal("5", Game.Shown("Skulls"));
        Assert.Equal("12", Game.Shown("Gems"));
        // 75.5 s shows as minutes, seconds and hundredths: 1 min, 15 s, 50.
        Assert.Equal("01:15:50", Game.Shown("Best"));
        // Build has already stepped one frame; the title music must be silent then and playing
        // once one more second has passed.
        Assert.False(sound.BgmTitle.isPlaying);
        Player.Step(1f);
        Assert.True(sound.BgmTitle.isPlaying);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job02_TitleButtonsNotImplementedShowAWarningThatClosesOnItsButton()
    {
        Game.Build();
        // Each of these four buttons must open a warning that names it, and its Close must remove
        // it before the next button is tried.
        foreach (string button in new[] { "Record", "Gift", "ToggleSound", "Help" })
        {
            Player.Tap("OnButtonClicked_" + button);
            Assert.Equal("Warning", Game.Shown("MessageTitle"));
            Assert.Equal(button + ": Not Implemented", Game.Shown("Message"));
            Player.Tap("OnButtonClicked_Close");
            Assert.Null(Game.Shown("Message"));
        }
        Assert.Equal(0, Game.Windows);
    }

    [Fact]
    public void Job03_TitleAdsButtonShowsTheAdAndClosesItsShieldWithTheResult()
    {
        Game.Build();
        // Set after Build, because Build resets the ad result to Finished.
        Advertisement.Result = ShowResult.Skipped;
        Player.Tap("OnButtonClicked_ToggleAds");
        // The result is seen in the line logged for it; once the shield has closed, no window may
        // be left.
        Assert.Contains("AdShowResult: Skipped", Game.Log.ToString());
        Assert.Equal(0, Game.Windows);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job04_StartCountsDownThenTrapsComeAndPlayTimeRunsExceptWhilePaused()
    {
        Game.Build();
        // The title controller is the first contents controller; half a second after Start its
        // upper group must be at its final y.
        var title = (ContentsControllerTitle)GameInstance.Instance.uiManager.Contents.ContentsControllers[0];
        Player.Tap("OnButtonClicked_Start");
        Player.Step(0.5f);
        Assert.Equal(title.UpperGroupFinalY, title.UpperGroupBase.transform.localPosition.y);
        Assert.Null(Game.Shown("Skulls"));
        // At 0.5 s the count-down shows the game's title with three lives; at 2.4 s (0.5 + 1.9) it
        // shows Go.
        Assert.Equal("Dodge Enemy", Game.Shown("CountDown"));
        Assert.Equal("3", Game.Shown("Life"));
        Player.Step(1.9f);
        Assert.Equal("Go", Game.Shown("CountDown"));

        // Unlike Game.StartPlay, this test leaves the emitter running, so Untouchable keeps its
        // traps from hurting the player.
        Assert.True(Game.StepUntil(() => Game.PlayerController.isStarted, 1.5f));
        Game.Untouchable();
        Player.Step(Game.Frame);
        Assert.Null(Game.Shown("CountDown"));
        Assert.True(Game.Traps.GetCurrentTrapCount() > 0);
        Player.Step(1f);
        // PlayTime begins with minutes, then seconds, so one second of play reads 00:01.
        Assert.StartsWith("00:01", Game.Shown("PlayTime"));

        // A second stepped while paused must leave PlayTime unchanged; one more second after
        // unpausing brings it to 00:02, with the paused second not counted.
        Player.Pause(true);
        string pausedAt = Game.Shown("PlayTime");
        Player.Step(1f);
        Assert.Equal(pausedAt, Game.Shown("PlayTime"));
        Player.Pause(false);
        Player.Step(1f);
        Assert.StartsWith("00:02", Game.Shown("PlayTime"));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job05_DraggingMovesThePlayerInsideThePlayground()
    {
        Game.Build();
        Game.StartPlay();
        // A drag moves the player by 1.5 times its length: 100, -40 lands at 150, -60. A drag far
        // past the edge stops at 480, 270, the playground's corner. Game.MovePlayerTo divides by
        // 1.5 for this reason.
        Player.Drag(100f, -40f);
        Player.Step(Game.Frame);
        Assert.Contains("Player 150,-60", Player.Look());
        Player.Drag(1000f, 1000f);
        Player.Step(Game.Frame);
        Assert.Contains("Player 480,270", Player.Look());
    }

    [Fact]
    public void Job06_TrapsComeByTheLevelThenAnItemEveryTenSecondsAndAGemAtLevelTwo()
    {
        Game.Build();
        Game.StartPlay();
        Game.Untouchable();
        // StartPlay stopped the emitter; turning it back on starts the spawning that this test
        // times.
        Game.Traps.StartEmitter(true);
        Player.Step(0.1f);
        // One trap is out within 0.1 s and a second by 1.1 s, both monsters: lion, rat or
        // skeleton.
        Assert.Equal(1, Game.Traps.GetCurrentTrapCount());
        Player.Step(1f);
        Assert.Equal(2, Game.Traps.GetCurrentTrapCount());
        Assert.Equal(2, new[] { TrapType.Lion, TrapType.Rat, TrapType.Skeleton }.Sum(Game.Traps.GetCountOfTrap));

        TrapType[] items = { TrapType.ItemRedApple, TrapType.ItemGreenApple, TrapType.ItemYellowApple };
        // Timed from the restart: no apple at 9.9 s (0.1 + 1 + 8.8), exactly one of the three at
        // 10.1 s.
        Player.Step(8.8f);
        Assert.Equal(0, items.Sum(item => Game.TrapsOf(item).Length));
        Player.Step(0.2f);
        Assert.Equal(1, items.Sum(item => Game.TrapsOf(item).Length));

        Assert.Empty(Game.TrapsOf(TrapType.ItemGem));
        // By 15.2 s the level is 2, which brings a single gem; the next apple is not yet due.
        Player.Step(5.1f);
        Assert.Equal(2, Game.PlayerController.stageLevel);
        Assert.Single(Game.TrapsOf(TrapType.ItemGem));
        Assert.Equal(1, items.Sum(item => Game.TrapsOf(item).Length));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Theory]
    [InlineData("Debug_OnButtonClicked_CreateFire", TrapType.Fire)]
    [InlineData("Debug_OnButtonClicked_CreateIce", TrapType.Ice)]
    [InlineData("Debug_OnButtonClicked_CreateLion", TrapType.Lion)]
    [InlineData("Debug_OnButtonClicked_CreateGoat", TrapType.Goat)]
    [InlineData("Debug_OnButtonClicked_CreateArrow", TrapType.Arrow)]
    [InlineData("Debug_OnButtonClicked_CreateRat", TrapType.Rat)]
    [InlineData("Debug_OnButtonClicked_CreateRabit", TrapType.Rabbit)]
    [InlineData("Debug_OnButtonClicked_CreateSkeleton", TrapType.Skeleton)]
    public void Job07_EachTrapRunsItsCourseAndLeaves(string create, TrapType type)
    {
        Game.Build();
        Game.StartPlay();
        Game.Untouchable();
        Door[] doors = Game.InPlay.DoorGroup.Doors.ToArray();
        // Each debug button makes exactly one trap of its type. All but the skeleton come through
        // a door, which is then taken and open.
        Player.Tap(create);
        Assert.Single(Game.TrapsOf(type));
        Assert.Equal(type != TrapType.Skeleton, doors.Any(door => door.IsOccupied && door.IsDoorOpen));

        Player.Step(1.5f);
        // A fire or ice stream lights two open doors, its own and the one across: red for fire,
        // blue for ice.
        if (type == TrapType.Fire || type == TrapType.Ice)
        {
            Assert.Equal(2, doors.Count(door => door.IsDoorOpen && (type == TrapType.Fire ? door.IsRedOn() : door.IsBlueOn())));
        }
        if (type == TrapType.Goat)
        {
            // The goat must raise dust within a second after the first 1.5 s.
            Assert.True(Game.StepUntil(() => Game.Traps.GoatDustEmitting.GetComponentsInChildren<TrapDust>().Length > 0, 1f));
        }

        // Each trap must leave within 30 s, and a stream must hand its doors back closed and
        // unlit.
        Assert.True(Game.StepUntil(() => Game.TrapsOf(type).Length == 0, 30f));
        Assert.Equal(0, Game.Traps.GetCurrentTrapCount());
        if (type == TrapType.Fire || type == TrapType.Ice)
        {
            Assert.All(doors, door => Assert.False(door.IsOccupied || door.IsDoorOpen || door.IsRedOn() || door.IsBlueOn()));
        }
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Theory]
    [InlineData("Debug_OnButtonClicked_CreateFire", PlayerStatus.OnFire, true)]
    [InlineData("Debug_OnButtonClicked_CreateIce", PlayerStatus.Iced, false)]
    [InlineData("Debug_OnButtonClicked_CreateSkeleton", PlayerStatus.Damaged, true)]
    public void Job08_TouchingATrapHurts(string create, PlayerStatus status, bool isDamage)
    {
        Game.Build();
        Game.StartPlay();
        Player.Tap(create);
        // in the way of a stream from its door to the one across; a skeleton chases the player anyway
        Vector3 at = Game.Traps.gameObject.GetComponentsInChildren<TrapBase>()[0].transform.position;
        // For a side door the player goes to x 0 at the trap's height; otherwise it goes to y 0
        // below or above the trap. Either way the player is across the stream's path.
        Game.MovePlayerTo(System.Math.Abs(at.x) > 480f ? new Vector3(0f, at.y, 0f) : new Vector3(at.x, 0f, 0f));

        // Fire and the skeleton take a life, 3 to 2, and show a -1 text; ice freezes without harm
        // and shows no text.
        Assert.True(Game.StepUntil(() => Game.Status.HasStatus(status), 3f));
        Assert.Equal(isDamage ? "2" : "3", Game.Shown("Life"));
        Assert.Equal(isDamage ? "-1" : null, Game.Shown("Damage(Clone)"));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job08_PickingUpItemsHealsShrinksGuardsAndCountsGems()
    {
        Game.Build();
        Game.StartPlay();
        // A red apple adds a life, 3 to 4, shown as +1.
        PickUp("Debug_OnButtonClicked_CreateRedApple", TrapType.ItemRedApple);
        Assert.Equal("4", Game.Shown("Life"));
        Assert.Equal("+1", Game.Shown("Damage(Clone)"));

        PickUp("Debug_OnButtonClicked_CreateGreenApple", TrapType.ItemGreenApple);
        // A green apple brings the Mini scale of 0.6.
        Assert.Equal(0.6f, Game.PlayerController.transform.localScale.x, 3);

        PickUp("Debug_OnButtonClicked_CreateYellowApple", TrapType.ItemYellowApple);
        Assert.True(Game.Status.IsGuard);
        // A yellow apple starts the 5 s guard; a few frames later its count-down reads 4 and a
        // fraction.
        Assert.StartsWith("4:", Game.Shown("GuardCountDown"));

        PickUp("Debug_OnButtonClicked_CreateGem", TrapType.ItemGem);
        // A picked-up gem shows in GemCount.
        Assert.Equal("1", Game.Shown("GemCount"));

        // guarded: a skeleton does no harm and drops a gem
        Player.Step(0.5f);
        PickUp("Debug_OnButtonClicked_CreateSkeleton", TrapType.Skeleton);
        // The skeleton hits the guarded player, yet life stays 4. The skeleton drops a gem, the
        // only one out, since the earlier gem was picked up.
        Assert.True(Game.StepUntil(() => Game.TrapsOf(TrapType.Skeleton)[0].IsHitByPlayer, 2f));
        Assert.Single(Game.TrapsOf(TrapType.ItemGem));
        Assert.Equal(4, Game.PlayerController.CurrentLife);
        Assert.Equal(0, Debug.ErrorCount);
    }

    /// <summary>
    /// Makes one item or trap with its debug button, sends the player onto the first of that type,
    /// then steps one more frame so the touch is handled.
    /// </summary>
    private static void PickUp(string create, TrapType type)
    {
        Player.Tap(create);
        Game.MovePlayerTo(Game.TrapsOf(type)[0].transform.position);
        Player.Step(Game.Frame);
    }

    [Fact]
    public void Job09_GameOverStopsTrapsSavesTheAccountAndShowsTheRecordAfterASecondAndAHalf()
    {
        Game.Build();
        Game.StartPlay();
        // Two seconds of play, the emitter on and a fire out, so the game over has traps and doors
        // to clear.
        Player.Step(2f);
        Game.Traps.StartEmitter(true);
        Player.Tap("Debug_OnButtonClicked_CreateFire");
        Game.Die();
        // The game over stops the emitter and saves at once. The file holds one skull, one gem
        // that comes with this new best, and a best record equal to the play time.
        Assert.True(Game.Status.IsDead);
        Assert.False(Game.Traps.isTrapEmitterEnabled);
        var saved = new Account();
        saved.LoadFromFile();
        Assert.Equal(1, saved.GetSkullCount());
        Assert.Equal(1, saved.GetGemCount());
        Assert.Equal(Game.PlayerController.GetPlayingTimeInS(), saved.GetBestRecord());

        // The dialog waits 1.5 s: none at 1.4 s after the game over, one at 1.6 s. By then every
        // trap is gone and every door is free.
        Player.Step(1.4f);
        Assert.Equal(0, Game.Windows);
        Player.Step(0.2f);
        Assert.Equal(1, Game.Windows);
        Assert.Empty(Game.Traps.gameObject.GetComponentsInChildren<TrapBase>());
        Assert.All(Game.InPlay.DoorGroup.Doors, door => Assert.False(door.IsOccupied || door.IsDoorOpen));
        // A new best shows in NewBestRecord, and the normal panel stays hidden.
        Assert.Equal(PlayerController.ConvertPlayingTimeToString(saved.GetBestRecord()), Game.Shown("NewBestRecord"));
        Assert.False(Game.GameOverDialog.NormalPanel.gameObject.activeSelf);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Theory]
    [InlineData("OnButtonClicked_Close", ShowResult.Finished, true)]
    [InlineData("OnButtonClicked_ContinueByGem", ShowResult.Finished, false)]
    [InlineData("OnButtonClicked_ContinueByAds", ShowResult.Finished, false)]
    [InlineData("OnButtonClicked_ContinueByAds", ShowResult.Skipped, true)]
    public void Job10_FromGameOverBackToTitleOrContinue(string button, ShowResult adResult, bool isBackToTitle)
    {
        // 9 gems plus the gem from the new best make the 10 a gem continue needs.
        Game.BuildWithAccount(skulls: 0, gems: 9, bestRecord: 0);
        Advertisement.Result = adResult;
        Game.StartPlay();
        Game.GameOver();
        Assert.Equal(10, Game.Account.GetGemCount());

        // Close and a skipped ad go back to the title, which shows the new skull. A finished ad or
        // a gem continue resumes play with 3 lives and the emitter on. Only the gem continue
        // spends, 10 to 0.
        Player.Tap(button);
        Player.Step(0.4f);
        Assert.Equal(0, Game.Windows);
        Assert.Equal(isBackToTitle, Game.Shown("Skulls") == "1");
        Assert.Equal(isBackToTitle ? null : "3", Game.Shown("Life"));
        Assert.Equal(!isBackToTitle, Game.Traps.isTrapEmitterEnabled);
        Assert.Equal(button.EndsWith("Gem") ? 0 : 10, Game.Account.GetGemCount());
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job11_TheAccountLastsToTheNextStartUntilTheTopBarResetsIt()
    {
        Game.Build();
        Game.StartPlay();
        Player.Step(1f);
        Game.GameOver();
        string best = PlayerController.ConvertPlayingTimeToString(Game.PlayerController.GetPlayingTimeInS());

        // A rebuild on the same folder must show what the game over saved.
        Game.Build(Game.Folder);
        Assert.Equal("1", Game.Shown("Skulls"));
        Assert.Equal("1", Game.Shown("Gems"));
        Assert.Equal(best, Game.Shown("Best"));

        // The reset button empties the account; the next build shows zeros and a best of 00:00:00.
        Player.Tap("Debug_OnResetRecordClicked");
        Game.Build(Game.Folder);
        Assert.Equal("0", Game.Shown("Skulls"));
        Assert.Equal("0", Game.Shown("Gems"));
        Assert.Equal("00:00:00", Game.Shown("Best"));
    }

    [Fact]
    public void Job12_DebugPanelShowsDoorsStatusesAndChancesAndGoesBackToTheTitle()
    {
        Game.Build();
        Game.StartPlay();
        Assert.Null(Game.Shown("DoorStatus"));
        // Setting opens the debug panel, and each status button pushes its status onto the player.
        Player.Tap("Debug_OnButtonClicked_Setting");
        Player.Tap("Debug_OnButtonClicked_CreateLion");
        TrapBase lion = Game.TrapsOf(TrapType.Lion)[0];
        foreach (string status in new[] { "PickUpItem", "OnFire", "Guard", "Iced", "LegDamaged", "Mini" })
        {
            Player.Tap("OnButtonClicked_" + status);
        }
        Player.Step(Game.Frame);

        string screen = Player.Look();
        // The door status text begins with its N: row and holds exactly one O while only the lion
        // is out.
        string doorStatus = Game.InPlay.DebugObjectBase.GetComponentsInChildren<DebugDoorStatus>()[0].TargetText.text;
        Assert.StartsWith("N: ", doorStatus);
        Assert.Equal(1, doorStatus.Count(c => c == 'O'));
        // Level 1 allows 2 traps, and the stage line shows 1 of them out.
        Assert.Contains("Stage Trap: 1 (cur/max = 1/2)", screen);
        Assert.Contains("[01] Normal oo", screen);
        // Times left are shown one frame after the push: PickUpItem 0.2 - 1/60 ≈ 0.18, Mini 5 -
        // 1/60 ≈ 4.98.
        Assert.Contains("[02] PickUpItem 0.18", screen);
        Assert.Contains("[07] Mini 4.98", screen);
        // The chance table lists Rat at 40% and puts Arrow inside a red colour tag.
        Assert.Contains("Rat:40.00%", screen);
        Assert.Contains("<color=#ff0000>Arrow</color>", screen);

        // Setting toggles: the second tap hides the panel and the third shows it again so ToTitle
        // can be tapped.
        Player.Tap("Debug_OnButtonClicked_Setting");
        Player.Step(Game.Frame);
        Assert.Null(Game.Shown("DoorStatus"));
        Player.Tap("Debug_OnButtonClicked_Setting");
        // ToTitle leaves the skull count at 0 and destroys the lion, which must then compare equal
        // to null.
        Player.Tap("OnButtonClicked_ToTitle");
        Player.Step(Game.Frame);
        Assert.Equal("0", Game.Shown("Skulls"));
        Assert.Null(Game.Shown("Life"));
        Assert.True(lion == null);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void Job13_BackKeyShowsTheExitWindowForTwoSecondsAndASecondPressQuits()
    {
        Game.Build();
        // Back shows the exit message for 2 s, so it is still there at 1.9 s and gone at 2.1 s,
        // with no quit.
        Player.Press(KeyCode.Escape);
        Assert.Equal("Press back again to exit", Game.Shown("ExitMessage"));
        Player.Step(1.9f);
        Assert.NotNull(Game.Shown("ExitMessage"));
        Player.Step(0.2f);
        Assert.Null(Game.Shown("ExitMessage"));
        Assert.False(Application.isQuitRequested);

        // Two presses in a row request a quit, and the exit window stays on the stack.
        Player.Press(KeyCode.Escape);
        Player.Press(KeyCode.Escape);
        Assert.True(Application.isQuitRequested);
        Assert.Equal(1, Game.Windows);
    }

    [Fact]
    public void Job14_MessageCallsStackTheirDialogsThatCloseFromTheTop()
    {
        Game.Build();
        // Three messages and a note stack up, and all four show at once.
        SimpleMessage.ShowInfo("info");
        SimpleMessage.ShowWarning("warning");
        SimpleMessage.ShowError("error");
        SimpleNotiBox.Show("Title", "note");
        string screen = Player.Look();
        foreach (string shown in new[] { "MessageTitle: Information", "Message: info", "MessageTitle: Warning", "Message: warning", "MessageTitle: Error", "Message: error", "NotiTitle: Title", "NotiMessage: note" })
        {
            Assert.Contains(shown, screen);
        }

        // Close acts on the top dialog: the note goes first, then the error, leaving info and
        // warning.
        Player.Tap("OnButtonClicked_Close");
        Assert.Null(Game.Shown("NotiMessage"));
        Player.Tap("OnButtonClicked_Close");
        Assert.DoesNotContain("Message: error", Player.Look());
        Assert.Contains("Message: warning", Player.Look());
        Assert.Equal(2, Game.Windows);
    }

    [Fact]
    public void Job15_TextureManagerMakesSpritesFromTexturesLoadedOnce()
    {
        Game.Build();
        var texture = new Texture2D(32, 16);
        // The manager loads these by the registered paths.
        Resources.Register("Textures/face", texture);
        Resources.Register("Textures/item", new Texture2D(8, 8));
        TextureManager manager = new GameObject("TextureManager").AddComponent<TextureManager>();
        Image image = new GameObject("Image").AddComponent<Image>();

        // The sprite is set on the image and covers the whole texture, 32 wide.
        Sprite sprite = manager.CreateSprite(image, TextureManager.TextureType.CharFace, "Textures/face");
        Assert.Same(sprite, image.sprite);
        Assert.Same(texture, sprite.texture);
        Assert.Equal(32f, sprite.rect.width);
        // Loads are counted per texture type and path. The same pair again adds none; a new path,
        // or the same path under another type, adds one each (1 to 3). A path with nothing
        // registered gives null and adds none.
        manager.CreateSprite(image, TextureManager.TextureType.CharFace, "Textures/face");
        Assert.Equal(1, manager.GetLoadedTextureCount());
        manager.CreateSprite(image, TextureManager.TextureType.CharFace, "Textures/item");
        manager.CreateSprite(image, TextureManager.TextureType.Item, "Textures/face");
        Assert.Equal(3, manager.GetLoadedTextureCount());
        Assert.Null(manager.CreateSprite(image, TextureManager.TextureType.Item, "Textures/missing"));
        Assert.Equal(3, manager.GetLoadedTextureCount());
    }

    [Fact]
    public void Job16_AnimControllerSimpleLoopsThroughItsSpritesFromTheStart()
    {
        Game.Build();
        var obj = new GameObject("Animated");
        // Kept inactive until the animator's fields are set.
        obj.SetActive(false);
        Image image = obj.AddComponent<Image>();
        AnimControllerSimple anim = obj.AddComponent<AnimControllerSimple>();
        anim.TargetImage = image;
        anim.AnimIntervalInS = 0.1f;
        anim.SpriteList = Enumerable.Range(0, 3).Select(i => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 100f)).ToArray();
        obj.SetActive(true);

        // Three sprites at 0.1 s each. After one frame (1/60 s) sprite 0 shows; at about 0.117 s
        // the index is 1; at about 0.317 s it is 3, which wraps to 0.
        Player.Step(Game.Frame);
        Assert.Same(anim.SpriteList[0], image.sprite);
        Player.Step(0.1f);
        Assert.Same(anim.SpriteList[1], image.sprite);
        Player.Step(0.2f);
        Assert.Same(anim.SpriteList[0], image.sprite);
    }
}
