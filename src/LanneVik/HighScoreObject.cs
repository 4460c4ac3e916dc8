/*
 * Describes one score entry, tying an integer score to a player ID, a game ID, a code string and
 * an ID kept under "facebook_id", all under snake_case keys.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class HighScoreObject : ServerObjectDocument
    {
        public string facebookId;
        public string playerId;
        public string gameId;
        public string code;
        public int score;

        public HighScoreObject() : base()
        {
        }

        protected override void AddMappings()
        {
            // The base mappings are registered first, so the shared document keys come before this
            // class's five fields.
            base.AddMappings();

            AddMapping<string>( "facebook_id", () => facebookId);
            AddMapping<string>( "game_id", () => gameId);
            AddMapping<string>( "player_id", () => playerId);
            AddMapping<string>( "code", () => code);
            AddMapping<int>( "score", () => score);
        }
    }
}
