/*
 * Pins down the rules under the jobs: how long statuses last, guard extension, movement locks
 * while iced or dead, the level and spawn tables, door occupancy, clamping, time formatting and
 * the account file. Most tests build the game, start play and step it with Player.Step. The level
 * table, time format and best-record tests work on plain objects without building the game.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    [Theory]
    [InlineData(PlayerStatus.PickUpItem, 0.2f)]
    [InlineData(PlayerStatus.OnFire, 3f)]
    [InlineData(PlayerStatus.Iced, 3f)]
    [InlineData(PlayerStatus.Damaged, 0.5f)]
    [InlineData(PlayerStatus.Mini, 5f)]
    [InlineData(PlayerStatus.Guard, 5f)]
    public void StatusLastsItsDuration(PlayerStatus status, float duration)
    {
        Game.Build();
        Game.StartPlay();
        // Each status must still hold 0.05 s before its duration ends and be gone 0.05 s after.
        Game.Status.PushStatus(status);
        Player.Step(duration - 0.05f);
        Assert.True(Game.Status.HasStatus(status));
        Player.Step(0.1f);
        Assert.False(Game.Status.HasStatus(status));
    }

    [Fact]
    public void GuardTakenAgainExtendsTheGuardByFiveSeconds()
    {
        Game.Build();
        Game.StartPlay();
        // Pushed again after 1 s, the guard adds 5 s to the 4 s left, giving 9 (about 8.98 a frame
        // later, shown as 8:). About 0.08 s remain after the next 8.9 s, so the guard ends within
        // the following 0.1 s.
        Game.Status.PushStatus(PlayerStatus.Guard);
        Player.Step(1f);
        Game.Status.PushStatus(PlayerStatus.Guard);
        Player.Step(Game.Frame);
        Assert.Equal(9f, Game.Status.GuardModeRemainedInS, 1);
        Assert.StartsWith("8:", Game.Shown("GuardCountDown"));
        Player.Step(8.9f);
        Assert.True(Game.Status.IsGuard);
        Player.Step(0.1f);
        Assert.False(Game.Status.IsGuard);
        Assert.Null(Game.Shown("GuardCountDown"));
    }

    [Fact]
    public void MiniShrinksThePlayerUntilItEnds()
    {
        Game.Build();
        Game.StartPlay();
        // Mini brings the player to 0.6 within 0.1 s and back to 1 once its 5 s are over.
        Game.Status.PushStatus(PlayerStatus.Mini);
        Player.Step(0.1f);
        Assert.Equal(0.6f, Game.PlayerController.transform.localScale.x, 3);
        Player.Step(5f);
        Assert.Equal(1f, Game.PlayerController.transform.localScale.x, 3);
    }

    [Theory]
    [InlineData(PlayerStatus.Iced)]
    [InlineData(PlayerStatus.Dead)]
    public void NoMoveWhileIcedOrDead(PlayerStatus status)
    {
        Game.Build();
        Game.StartPlay();
        // An iced or dead player ignores a 100 px drag that would otherwise move it to 150. After
        // 3 s the ice has melted and the same drag moves the player, but a dead player still
        // doesn't move.
        Game.Status.PushStatus(status);
        Player.Step(Game.Frame);
        Player.Drag(100f, 0f);
        Player.Step(Game.Frame);
        Assert.Contains("Player 0,0", Player.Look());

        Player.Step(3f);
        Player.Drag(100f, 0f);
        Player.Step(Game.Frame);
        Assert.Contains(status == PlayerStatus.Iced ? "Player 150,0" : "Player 0,0", Player.Look());
    }

    [Fact]
    public void ADragThatGoesOnThroughTheIceMovesOnFromWhereTheIceHeldThePlayer()
    {
        Game.Build();
        Game.StartPlay();
        PlayerMoveController move = Game.PlayerController.MoveController;
        // Pressed at 480, 270 and dragged 100 px right, which moves the player to 150.
        var data = new PointerEventData { pressPosition = new Vector2(480f, 270f), position = new Vector2(580f, 270f) };
        move.OnPointerDown(data);
        move.OnDrag(data);
        Player.Step(Game.Frame);
        // The 100 px dragged while iced are lost. Afterwards only the last 20 px (680 to 700)
        // count, moving the player 30 more, to 180 rather than the 330 measured from the press.
        Game.Status.PushStatus(PlayerStatus.Iced);
        Player.Step(Game.Frame);
        data.position = new Vector2(680f, 270f);
        move.OnDrag(data);
        Player.Step(3f);
        data.position = new Vector2(700f, 270f);
        move.OnDrag(data);
        Player.Step(Game.Frame);
        Assert.Contains("Player 180,0", Player.Look());
    }

    [Fact]
    public void TopStatusIsTheLastPushedThatStillLasts()
    {
        Game.Build();
        // The top status is the latest pushed that still lasts: PickUpItem, then Mini once
        // PickUpItem's 0.2 s are up, then Normal when Mini ends.
        Game.StartPlay();
        Game.Status.PushStatus(PlayerStatus.Mini);
        Game.Status.PushStatus(PlayerStatus.PickUpItem);
        Player.Step(Game.Frame);
        Assert.Equal(PlayerStatus.PickUpItem, Game.Status.GetTopStatus());
        Player.Step(0.2f);
        Assert.Equal(PlayerStatus.Mini, Game.Status.GetTopStatus());
        Player.Step(5f);
        Assert.Equal(PlayerStatus.Normal, Game.Status.GetTopStatus());
    }

    [Fact]
    public void LevelsPastTheTableKeepTheLastLevel()
    {
        // FindSpec counts levels from 1, so level 1 is Specs[0]; any level past the table, even
        // 1000, gets the last spec.
        var table = new LvToMaxTraps();
        Assert.Same(table.Specs[0], table.FindSpec(1));
        Assert.Same(table.Specs[1], table.FindSpec(2));
        Assert.Same(table.Specs[table.Specs.Count - 1], table.FindSpec(table.Specs.Count + 1));
        Assert.Same(table.Specs[table.Specs.Count - 1], table.FindSpec(1000));
    }

    [Fact]
    public void WeightedChoicePicksEveryAllowedTrapAndNeverOneAtZeroPercent()
    {
        Game.Build();
        foreach (LvToMaxTrapSpec spec in GameInstance.Instance.LvToMaxTraps.Specs)
        {
            // a skeleton needs no door: the emitter can always make one
            Assert.True(spec.SpawnProb[(int)TrapType.Skeleton] > 0);
            // Over 2000 draws for each level, the distinct types picked, in enum order, must be
            // exactly the types whose percentage is above 0.
            var picked = Enumerable.Range(0, 2000).Select(i => spec.SelectRandomTrap()).Distinct().OrderBy(type => type);
            var allowed = Enumerable.Range(0, spec.SpawnProb.Length).Where(i => spec.SpawnProb[i] > 0).Select(i => (TrapType)i);
            Assert.Equal(allowed, picked);
        }
    }

    [Fact]
    public async Task WithEveryDoorTakenAndTheSkeletonsAtTheirCapNoTrapComesAndPlayGoesOn()
    {
        Game.Build();
        Game.StartPlay();
        Game.Untouchable();
        // Three skeletons out, every door taken and level 5 set, so the emitter finds no door and
        // the skeletons are at their cap.
        for (int i = 0; i < 3; i++)
        {
            Player.Tap("Debug_OnButtonClicked_CreateSkeleton");
        }
        Game.TakeEveryDoor();
        Game.PlayerController.stageLevel = 5;
        Game.Traps.StartEmitter(true);
        // Step runs on another thread, so a spawn loop that never ends fails the test after 5 s
        // instead of hanging it. The trap count must stay 3.
        Task step = Task.Run(() => Player.Step(0.1f));
        Assert.Same(step, await Task.WhenAny(step, Task.Delay(5000)));
        Assert.Equal(3, Game.Traps.GetCurrentTrapCount());
    }

    [Fact]
    public void AnAmbushingRabbitWhoseTimeIsOutLeavesOnceADoorIsFree()
    {
        Game.Build();
        Game.StartPlay();
        Game.Untouchable();
        TrapRabbit rabbit = TrapRabbit.Create(DoorPosType.North1);
        // With every door taken, the rabbit is still ambushing 6 s later; it starts leaving on the
        // frame after door 0 is freed.
        Assert.True(Game.StepUntil(() => rabbit.CurrentStatus == TrapRabbit.Status.Ambushing, 2f));
        Game.TakeEveryDoor();
        Player.Step(6f);
        Assert.Equal(TrapRabbit.Status.Ambushing, rabbit.CurrentStatus);
        Game.InPlay.DoorGroup.Doors[0].Occupant = null;
        Player.Step(Game.Frame);
        Assert.Equal(TrapRabbit.Status.Leaving, rabbit.CurrentStatus);
    }

    [Fact]
    public void ACharacterUnderAScaledParentMovesToTheWorldTarget()
    {
        Game.Build();
        var parent = new GameObject("Canvas");
        // Under a parent scaled by 4, the character must end exactly at world x 33, with no
        // scaling applied to the target.
        parent.transform.localScale = new Vector3(4f, 4f, 1f);
        var character = new GameObject("Character");
        character.transform.SetParent(parent.transform, false);
        CharMoveController move = character.AddComponent<CharMoveController>();
        move.MoveTo(new Vector3(33f, 0f, 0f), 5f, false);
        Assert.True(Game.StepUntil(() => move.CurrentStatus == CharMoveController.Status.Stop, 1f));
        Assert.Equal(33f, character.transform.position.x);
    }

    [Fact]
    public void EachDoorsOppositeIsStraightAcross()
    {
        Game.Build();
        foreach (DoorPosType pos in Enum.GetValues<DoorPosType>())
        {
            // Opposite is its own inverse. The two doors mirror each other through the centre
            // along one axis: same x with y negated, or same y with x negated.
            DoorPosType opposite = DoorPosTypeUtil.GetOppositePos(pos);
            Assert.Equal(pos, DoorPosTypeUtil.GetOppositePos(opposite));
            Vector3 a = Game.InPlay.DoorGroup.GetDoorAt(pos).transform.position;
            Vector3 b = Game.InPlay.DoorGroup.GetDoorAt(opposite).transform.position;
            Assert.True((a.x == b.x && a.y == -b.y) || (a.y == b.y && a.x == -b.x), pos + " is across " + opposite);
        }
    }

    [Fact]
    public void OccupiedDoorsAreRefused()
    {
        Game.Build();
        Game.StartPlay();
        DoorGroup doors = Game.InPlay.DoorGroup;
        // Fire, ice, goat and arrow each take their door and the one across it. Fire at North1
        // also takes South1, so a fire or lion there is refused; the arrow at West1 takes East1,
        // so the rat there is refused.
        Assert.NotNull(TrapFire.Create(DoorPosType.North1));
        Assert.Null(TrapFire.Create(DoorPosType.South1));
        Assert.Null(TrapLion.Create(DoorPosType.South1));
        Assert.NotNull(TrapIce.Create(DoorPosType.South2));
        Assert.NotNull(TrapGoat.Create(DoorPosType.North3));
        Assert.NotNull(TrapArrow.Create(DoorPosType.West1));
        Assert.Null(TrapRat.Create(DoorPosType.East1));

        // East2 and West2 are left
        DoorGroup.DoorPair pair = doors.FindUnoccupiedRandomDoorPair();
        // Only East2 and West2 are left, so the free pair is these two, in either order.
        Assert.Equal(new[] { DoorPosType.East2, DoorPosType.West2 }, new[] { pair.srcDoor.PosType, pair.dstDoor.PosType }.OrderBy(pos => pos));
        // A lion takes only its own door. After it, no pair is free and streams at West2 are
        // refused, though West2 alone is still free. A rat then takes West2, and with no door left
        // the rabbit button makes nothing.
        Assert.NotNull(TrapLion.Create(DoorPosType.East2));
        Assert.Null(doors.FindUnoccupiedRandomDoorPair());
        Assert.Null(TrapFire.Create(DoorPosType.West2));
        Assert.Null(TrapArrow.Create(DoorPosType.West2));
        Assert.Equal(DoorPosType.West2, doors.FindUnoccupiedRandomDoor().PosType);
        Player.Tap("Debug_OnButtonClicked_CreateRat");
        Assert.Null(doors.FindUnoccupiedRandomDoor());
        Player.Tap("Debug_OnButtonClicked_CreateRabit");
        Assert.Empty(Game.TrapsOf(TrapType.Rabbit));

        Game.InPlay.ClearPlayGround();
        Assert.All(doors.Doors, door => Assert.False(door.IsOccupied));
    }

    [Fact]
    public void ClampInPlayGroundKeepsPositionsWithinTheGroundAndTheGivenSpace()
    {
        Game.Build();
        ContentsControllerInPlay inPlay = Game.InPlay;
        // The playground spans ±480 by ±270. Points inside pass unchanged and points outside clamp
        // to the edges; the two extra arguments widen each edge, here by 20 to 500 by 290.
        Assert.Equal(new Vector3(100f, -50f, 0f), inPlay.ClampInPlayGround(new Vector3(100f, -50f, 0f)));
        Assert.Equal(new Vector3(480f, -270f, 0f), inPlay.ClampInPlayGround(new Vector3(900f, -900f, 0f)));
        Assert.Equal(new Vector3(-480f, 270f, 0f), inPlay.ClampInPlayGround(new Vector3(-900f, 900f, 0f)));
        Assert.Equal(new Vector3(500f, -290f, 0f), inPlay.ClampInPlayGround(new Vector3(900f, -900f, 0f), 20f, 20f));
    }

    [Theory]
    [InlineData(75.5, "01:15:50")]
    [InlineData(3725.25, "1h 02:05:25")]
    public void PlayingTimeShowsMinutesSecondsHundredthsAndHoursWhenThereAreAny(double seconds, string shown)
    {
        // 75.5 s is 1 min 15 s 50; 3725.25 s is 1 h 2 min 5 s 25. The hour part appears only when
        // there is one.
        Assert.Equal(shown, PlayerController.ConvertPlayingTimeToString(seconds));
    }

    [Fact]
    public void AccountKeepsItsFiguresInItsFileAndStartsFreshWithoutOne()
    {
        Game.Build();
        Game.Account.IncreaseSkullCount(3);
        Game.Account.IncreaseGem(25);
        // The best record must come back from the file unchanged to the last digit.
        Game.Account.CanOverwriteBestRecord(61.123456789);
        Game.Account.SaveToFile();
        var loaded = new Account();
        loaded.LoadFromFile();
        Assert.Equal((3, 25, 61.123456789), (loaded.GetSkullCount(), loaded.GetGemCount(), loaded.GetBestRecord()));

        // Without the file, loading resets the same object to zeros instead of keeping the figures
        // it had loaded.
        File.Delete(Account.GetFilePath());
        loaded.LoadFromFile();
        Assert.Equal((0, 0, 0.0), (loaded.GetSkullCount(), loaded.GetGemCount(), loaded.GetBestRecord()));
    }

    [Fact]
    public void BestRecordIsOverwrittenOnlyByALongerTime()
    {
        var account = new Account();
        // Only a strictly longer time overwrites: 10 on an empty account does, 10 again and 9
        // don't, 10.5 does.
        Assert.True(account.CanOverwriteBestRecord(10.0));
        Assert.False(account.CanOverwriteBestRecord(10.0));
        Assert.False(account.CanOverwriteBestRecord(9.0));
        Assert.Equal(10.0, account.GetBestRecord());
        Assert.True(account.CanOverwriteBestRecord(10.5));
        Assert.Equal(10.5, account.GetBestRecord());
    }

    [Fact]
    public void GameOverShorterThanTheBestShowsTheNormalPanelWithTheOldBestAndOneSkullMore()
    {
        // A best of 1000 s, shown as 16:40:00, outlasts this short game. The normal panel shows,
        // skulls go from 4 to 5 and are saved, and the gems stay at 2 with no new best.
        Game.BuildWithAccount(skulls: 4, gems: 2, bestRecord: 1000);
        Game.StartPlay();
        Game.GameOver();
        Assert.False(Game.GameOverDialog.BestPanel.gameObject.activeSelf);
        Assert.Equal(PlayerController.ConvertPlayingTimeToString(Game.PlayerController.GetPlayingTimeInS()), Game.Shown("MyRecord"));
        Assert.Equal("16:40:00", Game.Shown("BestRecord"));
        Assert.Equal("5", Game.Shown("SkullCount"));
        Assert.Equal((5, 2, 1000.0), (Game.Account.GetSkullCount(), Game.Account.GetGemCount(), Game.Account.GetBestRecord()));
    }

    [Fact]
    public void ContinueByGemNeedsTenGems()
    {
        // The best is not beaten, so no gem is added; with 9 gems the gem continue is hidden and a
        // tap on it changes nothing.
        Game.BuildWithAccount(skulls: 0, gems: 9, bestRecord: 1000);
        Game.StartPlay();
        Game.GameOver();
        Assert.Null(Game.Shown("ContinueByGem"));
        Assert.NotNull(Game.Shown("ContinueByAds"));
        Player.Tap("OnButtonClicked_ContinueByGem");
        Assert.Equal(1, Game.Windows);
        Assert.Equal(9, Game.Account.GetGemCount());
    }

    [Fact]
    public void EachWayToContinueServesOncePerGame()
    {
        // 30 gems would pay for three continues, so only the once-per-game rule can hide the gem
        // button.
        Game.BuildWithAccount(skulls: 0, gems: 30, bestRecord: 1000);
        Game.StartPlay();
        Game.GameOver();
        Player.Tap("OnButtonClicked_ContinueByGem");
        // A continue turns the emitter back on, so it is stopped again to leave the next game over
        // to GameOver's skeletons.
        Game.Traps.StartEmitter(false);
        Game.GameOver();
        Assert.Equal(Game.Account.GetSkullCount().ToString(), Game.Shown("SkullCount"));
        Assert.Null(Game.Shown("ContinueByGem"));
        Player.Tap("OnButtonClicked_ContinueByGem");
        Assert.Equal(1, Game.Windows);

        Player.Tap("OnButtonClicked_ContinueByAds");
        Game.Traps.StartEmitter(false);
        Game.GameOver();
        Assert.Null(Game.Shown("ContinueByGem"));
        Assert.Null(Game.Shown("ContinueByAds"));
        Player.Tap("OnButtonClicked_ContinueByAds");
        Assert.Equal(1, Game.Windows);

        // a new game offers both again
        Player.Tap("OnButtonClicked_Close");
        // Close goes back to the title. The next game offers both ways again, and the account
        // shows the single gem spend, 30 to 20.
        Player.Step(0.4f);
        Game.StartPlay();
        Game.GameOver();
        Assert.NotNull(Game.Shown("ContinueByGem"));
        Assert.NotNull(Game.Shown("ContinueByAds"));
        Assert.Equal(20, Game.Account.GetGemCount());
    }
}
