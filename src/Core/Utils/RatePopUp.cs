using Core.Analytics;

namespace Core.Utils
{
    /// <summary>
    /// The rating prompt: asks the player what they think of the game. Its prefab carries the
    /// question and the close button.
    /// </summary>
    public class RatePopUp : PopupBase
    {
        public const string PREFAB_NAME = "Prefabs/PopUps/PopUpRate";

        /// <summary>
        /// The player asked to leave feedback: the request is reported and the prompt opens.
        /// </summary>
        public static void LeaveFeedback()
        {
            Dispatcher.SendEvent("leave_feedback");
            ShowPopup<RatePopUp>(PREFAB_NAME);
        }

        public void OnClosePressed()
        {
            Close();
        }
    }
}
