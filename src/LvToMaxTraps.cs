using System.Collections.Generic;

// The stage level table. Every level allows Skeleton (it needs no door) and Rat,
// so that TrapsContainer.CreateNewTrap's tries find a trap it can create.
public class LvToMaxTraps
{
    /// <summary>
    /// Each SpawnProb row sums to 100, so a weight is a percent; lv1 gives Rat 40 of 100.
    /// </summary>
    public List<LvToMaxTrapSpec> Specs = new List<LvToMaxTrapSpec>
    {
        // lv1
        new LvToMaxTrapSpec
        {
            // Seconds at this level before the next; Job06 sees level 2 just after 15 s of play.
            TimeToNextLv = 15f,
            MaxTrapCount = 2,
            //                     Arrow Fire Goat Ice Lion Rabbit Rat Skeleton
            SpawnProb = new int[] {  0,   0,   0,   0,  30,   0,   40,  30 },
        },
        // lv2
        new LvToMaxTrapSpec
        {
            TimeToNextLv = 15f,
            MaxTrapCount = 3,
            //                     Arrow Fire Goat Ice Lion Rabbit Rat Skeleton
            SpawnProb = new int[] { 15,  20,   0,   0,  20,   0,   25,  20 },
        },
        // lv3
        new LvToMaxTrapSpec
        {
            TimeToNextLv = 20f,
            MaxTrapCount = 4,
            //                     Arrow Fire Goat Ice Lion Rabbit Rat Skeleton
            SpawnProb = new int[] { 15,  15,  10,  10,  15,   0,   15,  20 },
        },
        // lv4
        new LvToMaxTrapSpec
        {
            TimeToNextLv = 20f,
            MaxTrapCount = 5,
            //                     Arrow Fire Goat Ice Lion Rabbit Rat Skeleton
            SpawnProb = new int[] { 15,  15,  10,  10,  10,  10,   10,  20 },
        },
        // lv5 (the last: it lasts)
        new LvToMaxTrapSpec
        {
            TimeToNextLv = 9999f,
            MaxTrapCount = 6,
            //                     Arrow Fire Goat Ice Lion Rabbit Rat Skeleton
            SpawnProb = new int[] { 15,  15,  10,  10,  10,  15,   10,  15 },
        },
    };

    // Levels start at 1; level 1 or lower gives the first spec, a level past the table the last one.
    public LvToMaxTrapSpec FindSpec(int level)
    {
        // Level 0 or below maps to index 0; level 7 with five specs maps to index 4.
        int index = level - 1;
        if (index < 0)
        {
            index = 0;
        }
        // Needs at least one spec: an empty list would make index -1 and throw.
        if (index >= Specs.Count)
        {
            index = Specs.Count - 1;
        }

        return Specs[index];
    }
}
