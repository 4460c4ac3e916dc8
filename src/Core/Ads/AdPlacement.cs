/*
 * Holds an ad placement name with the reward it grants; values are set only in the constructor and
 * are read through getters, with no setters.
 */
namespace Core.Ads {

    public class AdPlacement {

        private string rewardName;
        private int rewardAmount;
        private string placementName;

        public AdPlacement(string placementName, string rewardName, int rewardAmount) {
            this.placementName = placementName;
            this.rewardName = rewardName;
            this.rewardAmount = rewardAmount;
        }

        public string getRewardName () {
            return rewardName;
        }

        public int getRewardAmount () {
            return rewardAmount;
        }

        public string getPlacementName () {
            return placementName;
        }

        /// <summary>
        /// Joins the fields with " : ", e.g. placement "p" rewarding 5 "coins" gives "p : coins :
        /// 5".
        /// </summary>
        public override string ToString () {
            return placementName + " : " + rewardName + " : " + rewardAmount;
        }
    }
}
