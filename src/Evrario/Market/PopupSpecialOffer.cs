using Core.Utils;
using LanneVik;
using UnityEngine;
using UnityEngine.UI;

namespace Evrario.Market
{
    /// <summary>
    /// A special offer: its title, subtitle and body and the price of its product, with a buy and a
    /// close button. It closes on a granted purchase; any other result leaves it open.
    /// </summary>
    public class PopupSpecialOffer : PopupBase
    {
        public const string PREFAB_NAME = "Prefabs/PopUps/PopupSpecialOffer";

        [SerializeField] private Text m_title;
        [SerializeField] private Text m_subtitle;
        [SerializeField] private Text m_body;
        [SerializeField] private Text m_price;

        private string m_productCode;

        public void Init(ProductSpecialOffer offer)
        {
            m_productCode = offer.productCode;
            m_title.text = offer.title;
            m_subtitle.text = offer.subtitle;
            m_body.text = offer.body;
            m_price.text = ProductManager.Instance.GetProduct(m_productCode).localizedPrice;
        }

        public void OnBuyPressed()
        {
            ProductManager.Instance.BuyProduct(m_productCode, (product, result) =>
            {
                if (result == ProductManager.PurchaseResult.SUCCESS)
                {
                    Close();
                }
            });
        }

        public void OnClosePressed()
        {
            Close();
        }
    }
}
