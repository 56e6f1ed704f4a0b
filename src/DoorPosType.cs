// The ten doors around the playground, in DebugDoorStatus's order
// (3 north, 2 east, 3 south, 2 west); the value is the index into DoorGroup.Doors.
// North doors run west -> east (North1 is the westmost), south doors run west -> east too
// (South1 is the westmost); east doors run north -> south and west doors run north -> south.
// So the door straight across is: North1 <-> South1, North2 <-> South2, North3 <-> South3,
// East1 <-> West1, East2 <-> West2 (see DoorPosTypeUtil.GetOppositePos).
public enum DoorPosType
{
    North1,
    North2,
    North3,
    East1,
    East2,
    South1,
    South2,
    South3,
    West1,
    West2,
}
