/// <summary>
/// The light a door shows: none, red or blue.
/// </summary>
public enum DoorLightType
{
    None,
    Red,
    Blue,
}
