/*
 * Holds the currency code string used for coins.
 */
using UnityEngine;
using Core.Utils;

namespace Evrario.Market
{
    public class Currencies
    {
        public const string CURRENCY_COINS = "coin";
    } 
}
