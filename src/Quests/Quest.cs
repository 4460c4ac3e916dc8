using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class Quest
    {
        public string Id { get; }
        public string Name { get; }
        public bool IsActive { get; }
        public bool IsComplete { get; }
        public System.Collections.Generic.List<Quests.Reward> Rewards { get; }
        public Quests.SubQuest GetSubQuest(int index) { throw new System.NotImplementedException(); }
    }
}
