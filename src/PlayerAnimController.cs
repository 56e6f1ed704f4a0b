/*
 * Each frame reads the player's top status. When it changes, it stops the controller for the old
 * status and starts the one for the new, indexing AnimControllers by the status value. Invalid
 * stands for no controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimController : MonoBehaviour {
  public PlayerController PlayerController;

  public PlayerAnimControllerBase[] AnimControllers;

  private PlayerStatus lastKnownStatus = PlayerStatus.Invalid;

  void Update() {
    PlayerStatus topStatus = PlayerController.StatusController.GetTopStatus();

    if (lastKnownStatus == topStatus) {
      // nothing to do
    } else {
      if (lastKnownStatus != PlayerStatus.Invalid) {
        AnimControllers[(int)lastKnownStatus].StopAnimation();
      }
      lastKnownStatus = topStatus;
      if (lastKnownStatus != PlayerStatus.Invalid) {
        AnimControllers[(int)lastKnownStatus].StartAnimation();
      }
    }
  }
}
