/*
 * Drives the in-play screen. Showing it resets the player position, reinitialises traps, player
 * and doors, and then runs a three-second countdown that starts the trap emitter and the player.
 * It also clamps positions to, or picks random positions in, a fixed play area centred on the
 * origin. Debug button handlers spawn traps, most of them at a random unoccupied door.
 * ClearPlayGround resets doors and removes trap instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContentsControllerInPlay : ContentsControllerBase
{
	public TrapsContainer TrapContainer;
	public DoorGroup DoorGroup;
	public PlayerController playerController;
	public GameObject DebugObjectBase;
	public UnityEngine.UI.Text CountDownText;
	public UnityEngine.UI.Text GuardModeCountDownText;

	void Start()
	{
		// The debug panel starts hidden and is toggled by Debug_OnButtonClicked_Setting.
		this.DebugObjectBase.gameObject.SetActive(false);
	}

	public override void SetShow(bool isShown)
	{
		base.SetShow(isShown);

		// The position is reset on both show and hide; on show, PrepareTryAgain resets it once
		// more before initialising the round.
		this.playerController.MoveController.ResetPosition();

		if (isShown)
		{
			PrepareTryAgain();
		}
	}

	/// <summary>
	/// Initialises traps, player and doors for a fresh round, then starts the countdown coroutine
	/// that actually begins play.
	/// </summary>
	public void PrepareTryAgain()
	{
		this.playerController.MoveController.ResetPosition();

		this.TrapContainer.InitializeForNewGame();
		this.playerController.InitializeForNewGame();
		this.DoorGroup.InitializeForNewGame();

		StartCoroutine(StartingCountDownCoroutine());
	}

	public override void SetReady()
	{
		base.SetReady();

		// Clears both countdown labels so that no old text shows while the screen is made visible
		// ahead of the switch.
		this.CountDownText.text = string.Empty;
		this.GuardModeCountDownText.text = string.Empty;
	}

	/// <summary>
	/// Timeline: a click sound and "Dodge Enemy" at 0 s, a click at 1 s, a click and "Go" at 2 s,
	/// then at 3 s the field BGM starts, the label hides, and the traps and player start.
	/// </summary>
	private IEnumerator StartingCountDownCoroutine()
	{
		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.UiClickSound3);

		CountDownText.text = "Dodge Enemy";
		this.CountDownText.gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);

		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.UiClickSound3);
		yield return new WaitForSeconds(1f);

		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.UiClickSound3);
		this.CountDownText.text = "Go";
		yield return new WaitForSeconds(1f);

		GameInstance.Instance.GlobalObjects.Sound.MakeSoundInstance(SoundHolder.SfxType.BgmField);

		this.CountDownText.gameObject.SetActive(false);
		this.TrapContainer.StartEmitter(true);
		playerController.StartGame();
		yield return 0;
	}

	public Vector3 ClampInPlayGround(Vector3 pos)
	{
		return ClampInPlayGround(pos, 0f, 0f);
	}
	/// <summary>
	/// Half-extents of the play area are 480 on x (30×16) and 270 on y (30×9), giving a 16:9 area
	/// centred on the origin.
	/// </summary>
	public float GetHalfGroundSizeX()
	{
		return 30f * 16f;
	}
	public float GetHalfGroundSizeY()
	{
		return 30f * 9f;
	}
	/// <summary>
	/// Clamps x and y independently to the half-extents widened by the given margins, and leaves z
	/// unchanged. Example: with xSpace 20 the x limit is 500, so x = 600 becomes 500.
	/// </summary>
	public Vector3 ClampInPlayGround(Vector3 pos, float xSpace, float ySpace)
	{
		Vector3 p = pos;
		float yRange = GetHalfGroundSizeY() + ySpace;
		float xRange = GetHalfGroundSizeX() + xSpace;

		//range check
		if (p.y < -yRange)
		{
			p.y = -yRange;
		}
		if (p.y > yRange)
		{
			p.y = yRange;
		}

		if (p.x < -xRange)
		{
			p.x = -xRange;
		}
		if (p.x > xRange)
		{
			p.x = xRange;
		}

		return p;
	}
	public Vector3 FindRandomLocationInPlayGround()
	{
		int halfGroundSizeX = (int)GetHalfGroundSizeX();
		int halfGroundSizeY = (int)GetHalfGroundSizeY();
		// If GetRandomInt returns a non-negative value, the modulo gives 0..959 and subtracting
		// 480 gives -480..479, so the positive edge itself is never chosen. The same holds for y
		// with 270.
		int xRand = GameInstance.Instance.GetRandomInt() % (halfGroundSizeX << 1) - halfGroundSizeX;
		int yRand = GameInstance.Instance.GetRandomInt() % (halfGroundSizeY << 1) - halfGroundSizeY;
		return new Vector3(xRand, yRand, 0);
	}

	public void Debug_OnButtonClicked_CreateFire()
	{
		// Door-based spawners return silently when no unoccupied door is available.
		Door door = this.DoorGroup.FindUnoccupiedRandomDoor();
		if (door == null)
		{
			return;
		}
		TrapFire.Create(door.PosType);
	}
	public void Debug_OnButtonClicked_CreateIce()
	{
		Door door = this.DoorGroup.FindUnoccupiedRandomDoor();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapIce.Create(door.PosType));
	}
	public void Debug_OnButtonClicked_CreateLion()
	{
		Door door = this.DoorGroup.FindUnoccupiedRandomDoor();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapLion.Create(door.PosType));
	}
	public void Debug_OnButtonClicked_CreateGoat()
	{
		// Goat and arrow need a free door pair and are created at the pair's source door.
		var door = this.DoorGroup.FindUnoccupiedRandomDoorPair();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapGoat.Create(door.srcDoor.PosType));
	}
	public void Debug_OnButtonClicked_CreateArrow()
	{
		var door = this.DoorGroup.FindUnoccupiedRandomDoorPair();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapArrow.Create(door.srcDoor.PosType));
	}
	public void Debug_OnButtonClicked_CreateRat()
	{
		Door door = this.DoorGroup.FindUnoccupiedRandomDoor();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapRat.Create(door.PosType));
	}
	public void Debug_OnButtonClicked_CreateRabit()
	{
		Door door = this.DoorGroup.FindUnoccupiedRandomDoor();
		if (door == null)
		{
			return;
		}
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapRabbit.Create(door.PosType));
	}
	public void Debug_OnButtonClicked_CreateSkeleton()
	{
		// The skeleton needs no door, because it places itself at a random spot in the play area.
		GameInstance.Instance.uiManager.InPlayController.TrapContainer.RegisterTrap(TrapSkeleton.Create());
	}
	public void Debug_OnButtonClicked_CreateGem()
	{
		TrapItemGem.Create(true);
	}
	public void Debug_OnButtonClicked_CreateRedApple()
	{
		TrapItemRedApple.Create();
	}
	public void Debug_OnButtonClicked_CreateGreenApple()
	{
		TrapItemGreenApple.Create();
	}
	public void Debug_OnButtonClicked_CreateYellowApple()
	{
		TrapItemYellowApple.Create();
	}

	/// <summary>
	/// Resets door occupancy and removes all trap instances. The debug ToTitle button calls it
	/// before switching to the title screen.
	/// </summary>
	public void ClearPlayGround()
	{
		this.DoorGroup.ResetDoors();
		TrapContainer.ClearTrapInstances();
	}

	public void Debug_OnButtonClicked_Setting()
	{
		this.DebugObjectBase.gameObject.SetActive(!this.DebugObjectBase.gameObject.activeSelf);
	}
}
