/*
 * Holds the sound holder and ads controller, reached through GameInstance.GlobalObjects.
 */
using UnityEngine;

public class GlobalObjects : MonoBehaviour
{
    public SoundHolder Sound;
    public UnityAdsController UnityAds;
}
