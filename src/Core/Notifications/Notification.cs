using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Notifications
{
    public class Notification
    {
        public Notification(string id, string group) { throw new System.NotImplementedException(); }
    }
}
