using System;
using System.Collections;
using System.Collections.Generic;

namespace LanneVik
{
    public class Product : Evrario.ServerObjectDocument
    {
        public LanneVik.Product.Cost[] costs;
        public LanneVik.Product.SideEffect[] sideEffects;
        public string localizedPrice;
        public decimal price;
        public bool showInShop;
        public bool consumable;
        public class Cost
        {
            public int value;
            public string relatedCode;
        }
        public class SideEffect
        {
            public string relatedCode;
            public int quantity;
        }
    }
}
