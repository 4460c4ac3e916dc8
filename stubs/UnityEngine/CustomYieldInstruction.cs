// Stand-in for UnityEngine (the Unity engine): a coroutine wait that lasts while keepWaiting is true.
namespace UnityEngine
{
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }
}
