using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    /// <summary>
    /// Represents the colors that can be used in a game.
    /// </summary>
    [System.Serializable]
    public class PaletteBase : ServerObjectDocument
    {
        /// <summary>
        /// The field keeps the underscore server key as its name.
        /// </summary>
        public string   palette_type;
        public string   clientID;

        public PaletteBase() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>( "palette_type",  () => palette_type);
            // The key here is "clientID" exactly, not "client_id".
            AddMapping<string>("clientID",      () => clientID);
        }
    }
}
