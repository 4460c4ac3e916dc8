using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class ObjectiveTargetValue
    {
        public string EventType { get; }
        public int TargetValue { get; }
        public int AccumulateValue { get; }
    }
}
