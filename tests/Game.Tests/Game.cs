using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The tests share the stand-in engine and GameInstance.Instance: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the program builds it, with its account in a folder of its own, and what a player does with it.
public static class Game
{
    public const float Frame = Player.FrameTimeInS;

    public static string Folder;
    public static StringWriter Log;

    // A fresh account folder, unless a restart names the one before.
    public static void Build(string folder = null)
    {
        // Only a fresh build deletes the previous folder; Build(Folder) keeps the files, so the
        // saved account lasts through a restart.
        if (folder == null && Folder != null)
        {
            Directory.Delete(Folder, true);
        }
        Folder = folder ?? Directory.CreateTempSubdirectory("dodge-enemy-").FullName;
        Application.persistentDataPath = Folder;
        Advertisement.Result = ShowResult.Finished;
        // A new log and a zero error count on every build, so each test's ErrorCount sees only its
        // own run.
        Log = new StringWriter();
        Debug.Output = Log;
        Debug.ErrorCount = 0;
        MainScene.Build();
        Player.Step(Frame);
    }

    public static void BuildWithAccount(int skulls, int gems, double bestRecord)
    {
        Build();
        Account.IncreaseSkullCount(skulls);
        Account.IncreaseGem(gems);
        Account.CanOverwriteBestRecord(bestRecord);
        // Saved, then built again from the same folder so the title reads the account back from
        // file, as at a real start.
        Account.SaveToFile();
        Build(Folder);
    }

    public static ContentsControllerInPlay InPlay => GameInstance.Instance.uiManager.InPlayController;
    public static PlayerController PlayerController => InPlay.playerController;
    public static PlayerStatusController Status => PlayerController.StatusController;
    public static TrapsContainer Traps => InPlay.TrapContainer;
    public static Account Account => GameInstance.Instance.Account;
    public static int Windows => GameInstance.Instance.uiManager.WindowStack.Count;
    public static LayerNormalGameOver GameOverDialog => GameInstance.Instance.uiManager.WindowStack.gameObject.GetComponentsInChildren<LayerNormalGameOver>()[0];

    // What Player.Look shows for the named text (its first line), or null when it isn't shown.
    public static string Shown(string name)
    {
        foreach (string line in Player.Look().Split('\n'))
        {
            if (line.StartsWith(name + ": "))
            {
                // Skips the name and ": "; TrimEnd drops the \r that \r\n line ends leave.
                return line.Substring(name.Length + 2).TrimEnd('\r');
            }
        }
        return null;
    }

    public static TrapBase[] TrapsOf(TrapType type)
    {
        return Traps.GetTrapInstanceBase(type).GetComponentsInChildren<TrapBase>();
    }

    public static bool StepUntil(Func<bool> condition, float maxSeconds)
    {
        // Checks before each frame, so a condition already true costs no frame; with maxSeconds 1
        // about 60 frames run before giving up.
        for (float time = 0f; time < maxSeconds && !condition(); time += Frame)
        {
            Player.Step(Frame);
        }
        // Checked once more so a condition met on the last frame still counts.
        return condition();
    }

    // Taps start and lets the count-down run out; the emitter is stopped as it starts, so no trap comes by chance.
    public static void StartPlay()
    {
        Player.Tap("OnButtonClicked_Start");
        Player.Step(0.4f);
        Assert.True(StepUntil(() => PlayerController.isStarted, 3.5f));
        // Stopped once play has begun; a test that wants traps turns it back on with
        // StartEmitter(true).
        Traps.StartEmitter(false);
    }

    // Something that never leaves takes every door.
    public static void TakeEveryDoor()
    {
        var blocker = new GameObject("Blocker");
        foreach (Door door in InPlay.DoorGroup.Doors)
        {
            door.Occupant = blocker;
        }
    }

    // Nothing can touch the player any more.
    public static void Untouchable()
    {
        PlayerController.GetComponent<Collider2D>().enabled = false;
    }

    public static void MovePlayerTo(Vector3 target)
    {
        Vector3 from = PlayerController.transform.localPosition;
        // A drag moves the player 1.5 times as far (Job05: 100,-40 gives 150,-60), so from 0,0 to
        // 150,0 drags 100.
        Player.Drag((target.x - from.x) / 1.5f, (target.y - from.y) / 1.5f);
        Player.Step(Frame);
    }

    // A skeleton for each life chases the player down to life 0.
    public static void Die()
    {
        // One skeleton per remaining life: at life 3, three are created.
        for (int life = PlayerController.CurrentLife; life > 0; life--)
        {
            Player.Tap("Debug_OnButtonClicked_CreateSkeleton");
        }
        Assert.True(StepUntil(() => PlayerController.IsGameOver, 10f));
    }

    // Dies, and waits for the game-over dialog.
    public static void GameOver()
    {
        Die();
        // The dialog comes 1.5 s after death (Job09); 2 s leaves a margin.
        Assert.True(StepUntil(() => Windows == 1, 2f));
    }
}
