/*
 * Describes a rarity tier with a name, description, code, float weight and integer payback, all
 * registered after the base document's mappings.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class ItemRarity : ServerObjectDocument
    {
        public string name;
        public string description;
        public string code;
        /// <summary>
        /// No range check or normalisation is applied to the weight in this class.
        /// </summary>
        public float weight;
        public int payback;
    
        public ItemRarity() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("name",          () => name);
            AddMapping<string>("description",   () => description);
            AddMapping<string>("code",          () => code);
            AddMapping<float>("weight",         () => weight);
            AddMapping<int>("payback",          () => payback);
        }
    }
}
