using System.Collections;
using Core.Utils;
using Evrario;

namespace UI
{
    /// <summary>
    /// Fetches the postcard documents (GET postcards).
    /// </summary>
    public class PostcardServer
    {
        public interface IDelegate
        {
            void GetPostcardsSuccess(ResponseObjectHandler objHandler);
            void GetPostcardsFail(Hashtable error);
        }

        private IDelegate m_delegate;

        public PostcardServer(IDelegate d)
        {
            m_delegate = d;
        }

        /// <summary>
        /// Postcards are the same for every player, so the request goes out even before the
        /// player exists.
        /// </summary>
        public void GetPostcards()
        {
            Request request = new Request() { method = "GET", endpoint = "postcards", onlyUseCache = false };
            MonoSingleton<Server>.Instance.QueueRequest(request, "postcards", m_delegate.GetPostcardsFail, m_delegate.GetPostcardsSuccess);
        }
    }
}
