using Core.Utils;

namespace Evrario.Market
{
    /// <summary>
    /// The VIP subscription offer, opened from "Prefabs/PopUps/PopUpSubscription". Its prefab
    /// carries the texts and buttons.
    /// </summary>
    public class PopUpSubscription : PopupBase
    {
    }
}
