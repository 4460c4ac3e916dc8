/*
 * Keeps one integer index under "current_mutation_index" on top of the base document's mappings;
 * nothing here bounds it or relates it to any list.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
	[System.Serializable]
    public class MutationHistoryData : ServerObjectDocument
    {
        public int currentMutationIndex;

        public MutationHistoryData() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<int>( "current_mutation_index", () => currentMutationIndex);
        }
    }
}
