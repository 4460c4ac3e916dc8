using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Analytics
{
    public static class Dispatcher
    {
        public static void SendEvent(string eventName, string paramName, object paramValue) { throw new System.NotImplementedException(); }
        public static void SendEvent(string eventName, params Core.Analytics.Dispatcher.Param[] parameters) { throw new System.NotImplementedException(); }
        public class Param
        {
            public string name;
            public object value;
            public Param() { throw new System.NotImplementedException(); }
            public Param(string name, object value) { throw new System.NotImplementedException(); }
        }
    }
}
