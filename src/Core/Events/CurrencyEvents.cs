/*
 * Broadcasts a new integer currency value to every static subscriber of CurrencyUpdated.
 */
using System;

namespace Core.Events
{
    public class CurrencyEvents
    {
        public static event Action<Int32> CurrencyUpdated;

        public static void SendEventCurrencyUpdate(Int32 newValue)
        {
            // Invoking an event with no handlers would throw, so the call is skipped.
            if (CurrencyUpdated!=null)
                CurrencyUpdated(newValue);
        }
    }
}
