/*
 * Carries a notification's title and message plus a time held as a long count of milliseconds,
 * with no base mappings added.
 */
using Evrario;
using System.Linq.Expressions;


namespace LanneVik
{
    [System.Serializable]
    public class PushNotificationInfo : ServerObjectDocument
    {
        public long             timeInMilliSeconds;
        public string           title;
        public string           message;

        public PushNotificationInfo() : base()
        {
        }

        protected override void AddMappings()
        {
            // This key is camelCase, unlike the snake_case keys elsewhere, so it must stay spelled
            // exactly as written.
            AddMapping<long>( "timeInMilliSeconds",     () => timeInMilliSeconds);
            AddMapping<string>( "title",                () => title);
            AddMapping<string>( "message",              () => message);
        }
    }
}
