using Evrario;
using System;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents a category of items that one or more inventory objects (virtual items) can be grouped into.
    /// </summary>
    [System.Serializable]
    public class InventoryCategory : ServerObjectDocument
    {
        /// Public properties

        public string                   name;               // Display Name
        public string                   code;               // Code

        public InventoryCategory() : base()
        {
        }

        /// <summary>
        /// Base mappings are registered before the two category keys.
        /// </summary>
        protected override void AddMappings()
        {
            base.AddMappings();

            // Only the display name and code travel; category identity comes from the base
            // document.
            AddMapping<string>("name",  () => name);
            AddMapping<string>("code",  () => code);
        }
    }
}
