using Core.Utils;

namespace Evrario.Market
{
    /// <summary>
    /// Special offers at named locations of the game.
    /// </summary>
    public class SpecialOfferManager : MonoSingleton<SpecialOfferManager>
    {
        protected override void Init()
        {
        }

        /// <summary>
        /// The game sets up no special offer and has no popup to show one, so no location ever has
        /// an offer to show.
        /// </summary>
        public void TryShowSpecialOfferAtLocation(string location, bool showImmediately)
        {
        }
    }
}
