/*
 * Plays a sprite sequence on a UI Image by stepping through a list of indices into SpriteList at a
 * fixed interval. StartAnimation sets the sequence and shows its first sprite at once, FixedUpdate
 * advances it, and Restart or StopAnimation only reset the position or flip the started flag.
 * Subclasses build the index list and call StartAnimation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimControllerBase : MonoBehaviour {
  [HideInInspector]
  public int[] AnimFrameIndices;

  public Sprite[] SpriteList;
  public Image TargetImage;

  [HideInInspector]
  public int CurrentFrameIndex;
  public float AnimIntervalInS;

  public bool IsAnimationLooping = true;

  /// <summary>
  /// Time gathered since the last frame change; it is zeroed on every advance, so time beyond the
  /// interval is dropped.
  /// </summary>
  private float frameElapsedInS = 0.0f;

  public bool IsEnabled = true;

  [HideInInspector]
  public bool IsAnimationStarted;

  void FixedUpdate() {
    if (!IsEnabled) {
      return;
    }
    if (!IsAnimationStarted) {
      return;
    }

    if (SpriteList.Length == 0 || TargetImage == null) {
      return;
    }
    if (AnimFrameIndices == null || AnimFrameIndices.Length == 0) {
      return;
    }

    // Inside FixedUpdate, Unity's Time.deltaTime is the fixed timestep, so this grows by the same
    // amount each tick.
    frameElapsedInS += Time.deltaTime;
    if (frameElapsedInS >= AnimIntervalInS) {
      frameElapsedInS = 0.0f;

      if (IsAnimationLooping) {
        // Looping wraps around: with 4 entries, position 3 goes back to 0.
        CurrentFrameIndex = (CurrentFrameIndex + 1) % AnimFrameIndices.Length;
      } else {
        // Without looping the position holds on the last entry, and the same sprite is reassigned
        // on each later interval.
        CurrentFrameIndex++;
        if (CurrentFrameIndex >= AnimFrameIndices.Length) {
          CurrentFrameIndex = AnimFrameIndices.Length - 1;
        }
      }

      int sprite_index = AnimFrameIndices[CurrentFrameIndex];
      if (sprite_index >= SpriteList.Length) {
        Debug.LogError("sprite index is out-of-index");
        return;
      }

      TargetImage.sprite = SpriteList[sprite_index];
    }
  }

  protected virtual void UpdateContents() {
  }

  /// <summary>
  /// The default negative animIntervalInS keeps the current AnimIntervalInS. Nothing starts if
  /// there are no sprites, no image or no indices.
  /// </summary>
  public void StartAnimation(int[] frameIndices, float animIntervalInS = -1.0f, bool isLooping = true) {
    if (SpriteList.Length == 0 || TargetImage == null) {
      return;
    }

    if (frameIndices == null || frameIndices.Length == 0) {
      return;
    }

    CurrentFrameIndex = 0;
    frameElapsedInS = 0.0f;

    IsAnimationLooping = isLooping;
    AnimFrameIndices = frameIndices;
    if (animIntervalInS >= 0.0f) {
      AnimIntervalInS = animIntervalInS;
    }
    // The first frame is shown now rather than after one interval.
    int sprite_index = AnimFrameIndices[0];
    if (sprite_index >= SpriteList.Length) {
      Debug.LogError("sprite index is out-of-index");
      return;
    }
    TargetImage.sprite = SpriteList[sprite_index];

    IsAnimationStarted = true;
  }

  /// <summary>
  /// Keeps the current sequence; the image keeps its sprite until the next interval passes.
  /// </summary>
  public void Restart() {
    CurrentFrameIndex = 0;
    frameElapsedInS = 0.0f;

    IsAnimationStarted = true;
  }

  public void StopAnimation() {
    IsAnimationStarted = false;
  }

  public void StartAnimationWithSingleImage(int spriteIndex) {
    // With float.MaxValue as the interval the gathered time never reaches it, so the single sprite
    // stays.
    StartAnimation(new int[] { spriteIndex }, float.MaxValue, true);

    IsAnimationStarted = true;
  }
}
