/*
 * Holds the doors indexed by DoorPosType value, so the Doors list must be ordered to match the
 * enum. It picks random free doors or free opposite pairs using the game's random int. It resets
 * all doors, destroying occupants whose trap type is Ice or Fire.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorGroup : MonoBehaviour {
  public List<Door> Doors;

  public Door GetDoorAt(DoorPosType pos) {
    // Casting the enum to int relies on the list order matching the enum order.
    return Doors[(int)pos];
  }

  public void InitializeForNewGame() {
    for (int i = 0; i < Doors.Count; ++i) {
      Doors[i].InitializeForNewGame();
    }
  }

  public Door FindUnoccupiedRandomDoor() {
    System.Collections.Generic.List<Door> unOccupiedList = new List<Door>();

    for (int i = 0; i < Doors.Count; ++i) {
      if (!Doors[i].IsOccupied) {
        unOccupiedList.Add(Doors[i]);
      }
    }

    if (unOccupiedList.Count == 0) {
      return null;
    }

    // The modulo maps the random value into the list; 17 with 3 free doors picks index 2.
    int index = GameInstance.Instance.GetRandomInt() % unOccupiedList.Count;
    return unOccupiedList[index];
  }

  public class DoorPair {
    public Door srcDoor;
    public Door dstDoor;

    public DoorPair(Door s, Door d) {
      srcDoor = s;
      dstDoor = d;
    }
  }
  /// <summary>
  /// Each free door with a free opposite yields a pair, so a free pair appears twice, once from
  /// each side with source and destination swapped. Returns null when none exist.
  /// </summary>
  public DoorPair FindUnoccupiedRandomDoorPair() {
    System.Collections.Generic.List<DoorPair> unOccupiedList = new List<DoorPair>();

    for (int i = 0; i < Doors.Count; ++i) {
      if (!Doors[i].IsOccupied) {
        DoorPosType pos = Doors[i].PosType;
        DoorPosType oppositePos = DoorPosTypeUtil.GetOppositePos(pos);
        if (!Doors[(int)oppositePos].IsOccupied) {
          unOccupiedList.Add(new DoorPair(Doors[i], Doors[(int)oppositePos]));
        }
      }
    }

    if (unOccupiedList.Count == 0) {
      return null;
    }

    int index = GameInstance.Instance.GetRandomInt() % unOccupiedList.Count;
    return unOccupiedList[index];
  }

  public DoorPair GetDoorPairIfUnoccupied(DoorPosType srcDoorPos) {
    Door srcDoor = GetDoorAt(srcDoorPos);
    Door dstDoor = GetDoorAt(DoorPosTypeUtil.GetOppositePos(srcDoorPos));

    // Returns null if either door of the pair is occupied.
    if (srcDoor.IsOccupied || dstDoor.IsOccupied) {
      return null;
    }

    return new DoorPair(srcDoor, dstDoor);
  }

  /// <summary>
  /// Unlike GetDoorPairIfUnoccupied, this does not check occupancy.
  /// </summary>
  public void GetDoorPair(DoorPosType srcDoorPos, out Door srcDoor, out Door dstDoor) {
    srcDoor = GetDoorAt(srcDoorPos);
    dstDoor = GetDoorAt(DoorPosTypeUtil.GetOppositePos(srcDoorPos));
  }

  public void ResetDoors() {
    for (int i = 0; i < Doors.Count; ++i) {
      if (Doors[i].Occupant != null) {
        TrapBase trapBase = Doors[i].Occupant.GetComponent<TrapBase>();
        // Only Ice and Fire trap occupants are destroyed; others stay in the scene but are
        // unlinked below.
        if (trapBase.TrapType == TrapType.Ice ||
          trapBase.TrapType == TrapType.Fire) {
          Destroy(trapBase.gameObject);
        }
      }
      Doors[i].SetDoorOpen(false);
      // Passing the current occupant always matches, so every slot is cleared.
      Doors[i].ClearOccupied(Doors[i].Occupant);
      Doors[i].SetLightOn(false, DoorLightType.None);
    }
  }
}
