using System.Collections;

namespace Evrario
{
    /// <summary>
    /// Options shared by every request: the request group (a later request of the same group
    /// replaces one still waiting in the queue) and the cache timeout in milliseconds (0: cached
    /// answers never expire). Subclasses add their own args in UpdateArgs.
    /// </summary>
    public class BaseOptions
    {
        public string requestGroupId;
        public long cacheTimeOut;

        public virtual void UpdateArgs(Hashtable args)
        {
        }
    }
}
