using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents the order that an ordered palette will cycle.
    /// </summary>
    [System.Serializable]
    public class PaletteOrder : ServerObjectDocument
    {
        /// Public properties

        public string[]         orderedPaletteIDs;        // Document IDs for an ordered list

        public PaletteOrder() : base()
        {
        }
    
        protected override void AddMappings()
        {
            base.AddMappings();

            // Array order is the cycling order; the consumer should keep it as received.
            AddMapping<string[]>("ordered_palette_ids", () => orderedPaletteIDs);
        }
    }
}
