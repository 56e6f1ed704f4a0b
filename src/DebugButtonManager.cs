/*
 * Debug button handlers that push a chosen status onto the in-play player's status stack, reaching
 * the player through GameInstance. One more button clears the playground and returns to the title
 * screen.
 */
using UnityEngine;

public class DebugButtonManager : MonoBehaviour
{
	public void OnButtonClicked_PickUpItem()
	{
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.PickUpItem);
	}

	public void OnButtonClicked_OnFire()
	{
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.OnFire);
	}
	public void OnButtonClicked_Guard()
	{
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.Guard);
	}
	public void OnButtonClicked_Iced()
	{
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.Iced);
	}
	public void OnButtonClicked_LegDamaged()
	{
		// The leg-damage button pushes the generic Damaged status.
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.Damaged);
	}
	public void OnButtonClicked_Mini()
	{
		GameInstance.Instance.uiManager.InPlayController.playerController.StatusController.PushStatus(PlayerStatus.Mini);
	}

	public void OnButtonClicked_ToTitle()
	{
		// Traps and doors are cleared before the title screen is shown.
		GameInstance.Instance.uiManager.InPlayController.ClearPlayGround();
		GameInstance.Instance.uiManager.Contents.SwitchCanvas(ContentsManager.MainContentsType.TitleScene);
	}
}
