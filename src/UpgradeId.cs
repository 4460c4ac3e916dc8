/// <summary>
/// Numbers upgrades in order: ROD is 0, BAIT is 1, FISHERMAN0 to FISHERMAN24 are 2 to 26 (so
/// FISHERMANn is n + 2), PRESTIGE0 to PRESTIGE4 are 27 to 31, and NUM_OF is the count, 32.
/// </summary>
public enum UpgradeId
{
    ROD,
    BAIT,
    FISHERMAN0,
    FISHERMAN1,
    FISHERMAN2,
    FISHERMAN3,
    FISHERMAN4,
    FISHERMAN5,
    FISHERMAN6,
    FISHERMAN7,
    FISHERMAN8,
    FISHERMAN9,
    FISHERMAN10,
    FISHERMAN11,
    FISHERMAN12,
    FISHERMAN13,
    FISHERMAN14,
    FISHERMAN15,
    FISHERMAN16,
    FISHERMAN17,
    FISHERMAN18,
    FISHERMAN19,
    FISHERMAN20,
    FISHERMAN21,
    FISHERMAN22,
    FISHERMAN23,
    FISHERMAN24,
    PRESTIGE0,
    PRESTIGE1,
    PRESTIGE2,
    PRESTIGE3,
    PRESTIGE4,

    NUM_OF
}
