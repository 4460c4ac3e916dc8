using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents the order that levels are played in a game.
    /// </summary>
    [System.Serializable]
    public class LevelOrder : ServerObjectDocument
    {
        /// Public properties

        public string[]         orderedLevelIDs;            // Document IDs for an ordered list

        /// <summary>
        /// Has no explicit base() call, though C# still runs the parameterless base constructor.
        /// </summary>
        public LevelOrder()
        {
        }
    
        protected override void AddMappings()
        {
            base.AddMappings();

            // Order within the array is the play order, so entries must not be sorted or
            // deduplicated.
            AddMapping<string[]>("ordered_level_ids",       () => orderedLevelIDs);
        }
    }
}
