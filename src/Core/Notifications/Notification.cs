using Core.Utils;

namespace Core.Notifications
{
    /// <summary>
    /// Something new for the player, e.g. an unlocked inventory item, named by an id within a
    /// group. A notification is pending from Post until it is seen; the state is saved under
    /// "notification_" + group, sub-key id.
    /// </summary>
    public class Notification
    {
        private const string SAVE_KEY = "notification_";

        private readonly string m_id;
        private readonly string m_group;

        public Notification(string id, string group)
        {
            m_id = id;
            m_group = group;
        }

        public bool IsPending()
        {
            return SaveDataManager.GetBool(SAVE_KEY + m_group, m_id);
        }

        public void Post()
        {
            SaveDataManager.SetBool(SAVE_KEY + m_group, m_id, true);
        }

        public void MarkSeen()
        {
            SaveDataManager.SetBool(SAVE_KEY + m_group, m_id, false);
        }
    }
}
