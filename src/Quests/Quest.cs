using System.Collections.Generic;

namespace Quests
{
    /// <summary>
    /// A mission: active while its sub-quests are in progress, complete once all of them are, and
    /// active again from zero after QuestSystem.ResetQuest.
    /// </summary>
    public class Quest
    {
        private readonly string m_id;
        private readonly string m_name;
        private readonly List<SubQuest> m_subQuests;
        private readonly List<Reward> m_rewards;

        public string Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public List<SubQuest> SubQuests { get { return m_subQuests; } }
        public List<Reward> Rewards { get { return m_rewards; } }

        public bool IsComplete
        {
            get { return m_subQuests.TrueForAll(subQuest => subQuest.IsComplete); }
        }

        public bool IsActive { get { return !IsComplete; } }

        public Quest(string id, string name, SubQuest[] subQuests, params Reward[] rewards)
        {
            m_id = id;
            m_name = name;
            m_subQuests = new List<SubQuest>(subQuests);
            m_rewards = new List<Reward>(rewards);
        }

        public SubQuest GetSubQuest(int index)
        {
            return m_subQuests[index];
        }
    }
}
