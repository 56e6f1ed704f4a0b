/// <summary>
/// Game-wide tuning values: door-cage, light-fade and spawn times in seconds, sprite pixels per
/// unit, skulls gained after a play and gems needed to continue.
/// </summary>
public static class SharedConstants
{
    public const float DoorCageOpenTimeInS = 0.3f;
    public const float DoorCageCloseTimeInS = 0.3f;

    public const float LightFadeInTimeInS = 0.3f;
    public const float LightFadeOutTimeInS = 0.3f;

    // pixels per unit of the sprites
    public const float PPU = 100f;

    public const int SkullAquisionAfterPlay = 1;
    public const int RequiredGemToContinue = 10;

    public const float ItemSpawnIntervalInS = 10f;
    public const float TrapSpawnIntervalInS = 1f;
}
