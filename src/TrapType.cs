// Values index TrapsContainer.TrapInstanceBases and LvToMaxTrapSpec.SpawnProb.
public enum TrapType
{
    Arrow,
    Fire,
    Goat,
    Ice,
    Lion,
    Rabbit,
    Rat,
    Skeleton,
    /// <summary>
    /// ItemGem and every later value lie beyond SpawnProb's length, so SelectRandomTrap never
    /// returns them.
    /// </summary>
    ItemGem,
    ItemRedApple,
    ItemGreenApple,
    ItemYellowApple,
    EffectHit,
    EffectDamageCount,
    Invalid,
}
