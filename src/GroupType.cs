/// <summary>
/// Lists five group categories with implicit values 0 to 4 and no trailing count member.
/// </summary>
public enum GroupType
{
    BOOST,
    FISHING,
    FISHERMAN,
    PRESTIGE,
    SHOP
}
