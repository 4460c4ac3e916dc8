using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario.Market
{
    public class ProductManager : Core.Utils.MonoSingleton<Evrario.Market.ProductManager>
    {
        protected override void Init() { }
        public LanneVik.Product GetProduct(string productId) { throw new System.NotImplementedException(); }
        public LanneVik.Product GetProductFromProductCode(string productCode) { throw new System.NotImplementedException(); }
        public void BuyProduct(LanneVik.Product product, System.Action<LanneVik.Product, Evrario.Market.ProductManager.PurchaseResult> callback) { throw new System.NotImplementedException(); }
        public void BuyProduct(string productId, System.Action<LanneVik.Product, Evrario.Market.ProductManager.PurchaseResult> callback) { throw new System.NotImplementedException(); }
        public void BuyNoAds(System.Action<LanneVik.Product, Evrario.Market.ProductManager.PurchaseResult> callback) { throw new System.NotImplementedException(); }
        public void RestorePurchases() { throw new System.NotImplementedException(); }
        public bool HasPurchasedProduct(string productId) { throw new System.NotImplementedException(); }
        public bool HasPurchasedNoAds() { throw new System.NotImplementedException(); }
        public bool HasPurchasedSubscription() { throw new System.NotImplementedException(); }
        public enum PurchaseResult
        {
            SUCCESS,
        }
    }
}
