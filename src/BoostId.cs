/// <summary>
/// Names six boosts with implicit values 0 to 5, so the trailing NUM_OF equals 6, the count.
/// </summary>
public enum BoostId
{
    AUTOTAP,
    DOUBLE_SPEED,
    DOUBLE_VALUE,
    GRENADE,
    TRAWLER,
    NUKE,

    NUM_OF
}
