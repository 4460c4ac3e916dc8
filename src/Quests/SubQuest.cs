using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class SubQuest
    {
        public string Description { get; }
        public T GetFirstObjectiveOfType<T>() { throw new System.NotImplementedException(); }
    }
}
