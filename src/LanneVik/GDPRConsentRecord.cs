/*
 * Holds a server document whose "consents" key carries an array of nested Element entries, each
 * pairing a consent ID and status string with a device timestamp. The outer document adds its key
 * after the base document's mappings, and each Element registers its own three keys.
 */
using Evrario;
using System.Linq.Expressions;

namespace LanneVik
{
    [System.Serializable]
    public class GDPRConsentRecord : ServerObjectDocument
    {
        public class Element : ServerObjectBase
        {
            public string   consentID;
            public string   status;
            public long     deviceTime;

            public Element() : base()
            {
            }

            protected override void AddMappings()
            {
                // Each Element mapping passes true as a third argument, which the outer "consents"
                // mapping does not.
                AddMapping<string>("consent_id", () => consentID, true );
                AddMapping<string>("status", () => status, true );
                AddMapping<long>("device_time", () => deviceTime, true);
            }
        }

        public GDPRConsentRecord() : base()
        {
        }

        public Element[] consents;        

        protected override void AddMappings()
        {
            base.AddMappings();

            AddMapping<Element[]>("consents", () => consents);
        }
    }
}
