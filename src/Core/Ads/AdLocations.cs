/*
 * String keys that name the places in the game where an ad can be requested.
 */
namespace Core.Ads
{
    /// <summary>
    /// These are const fields, so callers compile the string values into their own code. Changing a
    /// value means rebuilding every assembly that uses it.
    /// </summary>
    public class AdLocations
    {
        public const string LOCATION_DOUBLE_WHILE_AWAY = "double_while_away";

        public const string MONEY_EARNED_DOUBLE = "money_earned_double";

        public const string MONEY_EARNED_TRIPLE = "money_earned_triple";

        /// <summary>
        /// The constant name and its string differ here. Code that matches on the raw value must
        /// use "level_up".
        /// </summary>
        public const string LOCATION_LEVEL_UP_PRESSED = "level_up";

        public const string LOCATION_FLYING_OFFER = "flying_offer";

        public const string LOCATION_MISSION_COLLECTED = "mission_collected";

        public const string INTERSTITAL_COLLECT_KITTY = "collect_kitty";

        public const string INTERSTITAL_BOUGHT_UPGRADE = "inter_bought_upgrade";

        public const string LOCATION_COLLECT = "collect";
    }
}
