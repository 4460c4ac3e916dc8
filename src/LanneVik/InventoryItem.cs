/*
 * Describes a virtual item that can be bought or earned: display text, a consumable flag, links to
 * a category, a group and a rarity by ID, a maximum quantity, and an array of purchase rules. The
 * links are plain strings, and nothing in this class resolves them to other documents. Purchase
 * rules are nested PurchaseRule documents, mapped as an array under "purchase_rules".
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents a virtual item that can be bought/earned by players.
    /// </summary>
    [System.Serializable]
    public class InventoryItem : ServerObjectDocument
    {
        /// Public properties

        public string           name;                       // Display Name
        public string           description;                // Description
        public bool             consumable;                 // Can it be used
        public string           categoryID;                 // Category ID
        public string           groupId;                    // Group ID
        public string           imageURL;                   // Image URI
        public string           code;                       // Code
        public string           clientID;
        /// <summary>
        /// Nothing in this class keeps an inventory balance at or below this value.
        /// </summary>
        public int              maxQuantity;
        public PurchaseRule[]   purchaseRules;
        public string           itemRarityID;               // item_rarity_id
    
        public InventoryItem() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("name",                      () => name);
            AddMapping<string>("description",               () => description);
            AddMapping<bool>("consumable",                  () => consumable);
            AddMapping<string>("client_id",                 () => clientID);
            // The key here is "item_category_id", while ProductSpecialOffer maps its category
            // under "category_id"; the two spellings are not interchangeable.
            AddMapping<string>("item_category_id",          () => categoryID);
            AddMapping<string>("inventory_group_id",        () => groupId);
            AddMapping<string>("image_url",                 () => imageURL);
            AddMapping<string>("code",                      () => code);
            AddMapping<PurchaseRule[]>("purchase_rules",    () => purchaseRules);
            AddMapping<int>("max_quantity",                 () => maxQuantity);
            AddMapping<string>("item_rarity_id",            () => itemRarityID);
        }
    }
}
