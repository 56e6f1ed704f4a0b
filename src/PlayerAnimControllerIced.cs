/*
 * Plays its status sprites through the base class with no extra start effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimControllerIced : PlayerAnimControllerBase {
}
