/*
 * Records a player's item balances as a dictionary from item ID to quantity under "balances", with
 * the owning player's ID under "player_id".
 */
using Evrario;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;


namespace LanneVik
{
    /// <summary>
    /// Player's inventory on the Server
    /// </summary>
    [System.Serializable]
    public class Inventory : ServerObjectDocument
    {
        public string playerID;                             
        public Dictionary<string, int> balances;            // Key = item_id, Value = quantity
    
        public Inventory() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            // An item the player lacks simply has no entry in the dictionary; nothing here fills
            // in zeros or bounds the quantities.
            AddMapping<Dictionary<string, int>>("balances",     () => balances);
            AddMapping<string>("player_id",                     () => playerID);
        }
    }
}
