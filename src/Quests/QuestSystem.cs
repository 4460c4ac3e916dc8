using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class QuestSystem : Core.Utils.MonoSingleton<Quests.QuestSystem>
    {
        protected override void Init() { }
        public void SendQuestObjectiveEvent(string eventType, Quests.TargetValueMetadata metadata) { throw new System.NotImplementedException(); }
        public void ResetQuest(Quests.Quest quest) { throw new System.NotImplementedException(); }
    }
}
