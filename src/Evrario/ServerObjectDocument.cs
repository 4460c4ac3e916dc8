using System;

namespace Evrario
{
    /// <summary>
    /// A server document: a mapped object with its own id, sent by the server under "_id".
    /// </summary>
    [Serializable]
    public abstract class ServerObjectDocument : ServerObjectBase
    {
        public string objectID;

        protected ServerObjectDocument() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();
            AddMapping("_id", () => objectID);
        }
    }
}
