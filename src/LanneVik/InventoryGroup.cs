/*
 * Describes a grouping of inventory items with a display name, a description, a consumable flag, a
 * code and an image URL, registered after the base document's mappings.
 */
using Evrario;
using System;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class InventoryGroup : ServerObjectDocument
    {
        public string                   name;               // Display Name
        public string                   description;        // Description
        public bool                     consumable;         // Can it be used
        public string                   code;               // Code
        public string                   imageURL;           // Image URI
    
        public InventoryGroup() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("name",                      () => name);
            AddMapping<string>("description",               () => description);
            AddMapping<bool>("consumable",                  () => consumable);
            AddMapping<string>("code",                      () => code);
            // The mapping is driven by the key strings, not the field names, so "image_url" must
            // keep its spelling even if imageURL is renamed.
            AddMapping<string>("image_url",                 () => imageURL);
        }
    }
}
