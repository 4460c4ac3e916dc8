using System;
using Evrario;

namespace LanneVik
{
    /// <summary>
    /// A currency of the bank; its code is the key of the bank's balances.
    /// </summary>
    [Serializable]
    public class Currency : ServerObjectDocument
    {
        public string code;
        public string name;

        public Currency() : base()
        {
        }

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<string>("code", () => code);
            AddMapping<string>("name", () => name);
        }
    }
}
