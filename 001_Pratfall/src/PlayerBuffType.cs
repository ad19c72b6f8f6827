/// <summary>
/// Enumerates player buff kinds, with None first as the default zero value.
/// </summary>
public enum PlayerBuffType
{
    None,
    PickaxeHighSpeed,
    PickaxeOneHit,
    LowGravity,
    Glow,
    DoubleJump,
    KnockbackResistance,
    HealOverTime,
    Armor,
    HugeFlares,
    BouncyPlayer,
    AutoWalk,
    PoopGold,
    FreezePop,
    GrapeJuice,
}
