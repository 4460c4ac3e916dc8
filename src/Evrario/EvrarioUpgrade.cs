using System;

namespace Evrario
{
    /// <summary>
    /// An upgrade document; clientID names the game's upgrade it describes. Games subclass it with
    /// their own levels and parameters.
    /// </summary>
    [Serializable]
    public class EvrarioUpgrade : ServerObjectDocument
    {
        public string clientID;

        protected override void AddMappings()
        {
            base.AddMappings();
            AddMapping("client_id", () => clientID);
        }
    }
}
