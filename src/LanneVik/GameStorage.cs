/*
 * Stores a Hashtable under "stored_data" and a "storage_key" string, both added after the base
 * document's own mappings. The Hashtable's keys and values are untyped objects.
 */
using Evrario;
using System.Collections;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class GameStorage : ServerObjectDocument
    {
        public Hashtable data;
        public string storageKey;

        public GameStorage(): base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<Hashtable>("stored_data",    () => data);
            AddMapping<string>("storage_key",       () => storageKey);
        }
    }
}
