using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Notifications
{
    public class NotificationWidget : UnityEngine.MonoBehaviour
    {
        public void Configure(Core.Notifications.Notification[] notifications, bool p1) { throw new System.NotImplementedException(); }
    }
}
