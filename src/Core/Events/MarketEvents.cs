/*
 * Raises an argument-free signal to static subscribers once products have been fetched.
 */
namespace Core.Events
{
    public class MarketEvents
    {
        public delegate void ProductsFetchedDelegate();
        public static event ProductsFetchedDelegate ProductsFetched;
        
        public static void SendProductsFetchedEvent()
        {
            // With no handlers the event is null and calling it would throw.
            if (ProductsFetched != null)
            {
                ProductsFetched();
            }
        }
    }
}
