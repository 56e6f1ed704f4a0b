public static class DoorPosTypeUtil
{
    // The door straight across the playground. North and south doors are both numbered
    // west -> east, east and west doors both north -> south (see DoorPosType).
    public static DoorPosType GetOppositePos(DoorPosType pos)
    {
        switch (pos)
        {
            case DoorPosType.North1: return DoorPosType.South1;
            case DoorPosType.North2: return DoorPosType.South2;
            case DoorPosType.North3: return DoorPosType.South3;
            case DoorPosType.East1: return DoorPosType.West1;
            case DoorPosType.East2: return DoorPosType.West2;
            case DoorPosType.South1: return DoorPosType.North1;
            case DoorPosType.South2: return DoorPosType.North2;
            case DoorPosType.South3: return DoorPosType.North3;
            case DoorPosType.West1: return DoorPosType.East1;
            case DoorPosType.West2: return DoorPosType.East2;
        }

        return pos;
    }
}
