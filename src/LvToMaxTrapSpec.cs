// What a stage level allows: its length, how many traps at once and the chance of each trap.
public class LvToMaxTrapSpec
{
    public float TimeToNextLv;
    public int MaxTrapCount;
    // percent per TrapType index, Arrow .. Skeleton
    public int[] SpawnProb = new int[(int)TrapType.Skeleton + 1];

    // A trap type weighted by SpawnProb; a type with 0 is never picked.
    public TrapType SelectRandomTrap()
    {
        int sum = 0;
        for (int i = 0; i < SpawnProb.Length; i++)
        {
            sum += SpawnProb[i];
        }

        int picked = GameInstance.Instance.GetRandom(sum);
        for (int i = 0; i < SpawnProb.Length; i++)
        {
            picked -= SpawnProb[i];
            if (picked < 0)
            {
                return (TrapType)i;
            }
        }

        return TrapType.Invalid;
    }
}
