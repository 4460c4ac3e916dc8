using UnityEngine;

namespace Core.Notifications
{
    /// <summary>
    /// A badge that shows while any of its notifications is pending.
    /// </summary>
    public class NotificationWidget : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_badge;

        /// <summary>
        /// Shows or hides the badge for these notifications; markSeen clears them once shown.
        /// </summary>
        public void Configure(Notification[] notifications, bool markSeen)
        {
            bool pending = false;
            foreach (Notification notification in notifications)
            {
                pending |= notification.IsPending();
                if (markSeen)
                {
                    notification.MarkSeen();
                }
            }
            m_badge.SetActive(pending);
        }
    }
}
