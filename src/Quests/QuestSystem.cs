using System.Collections.Generic;
using Core.Utils;

namespace Quests
{
    /// <summary>
    /// The missions and their progress. Objective events from the game ("TapXTimes", "BoostXTimes",
    /// "TapXFlyingBonuses", "WatchXAds") count towards every active quest's objectives of that
    /// type. Progress is saved per objective under "quest_progress" + "questId_subQuest_objective".
    /// </summary>
    public class QuestSystem : MonoSingleton<QuestSystem>
    {
        private const string SAVE_KEY = "quest_progress";

        private List<Quest> m_quests;

        #region Init

        protected override void Init()
        {
            // Reward amounts are minutes of the fishermen's earnings (see MissionCell).
            m_quests = new List<Quest>
            {
                CreateQuest("tap_times", "Busy Hands", "Tap the screen {0} times", "TapXTimes", 100, 5),
                CreateQuest("boost_times", "Power Up", "Use {0} boosts", "BoostXTimes", 3, 10),
                CreateQuest("flying_bonuses", "Sky Watcher", "Tap {0} flying bonuses", "TapXFlyingBonuses", 3, 10),
                CreateQuest("watch_ads", "Movie Night", "Watch {0} videos", "WatchXAds", 3, 15),
            };
            ForEachObjective(null, (objective, subKey) => objective.AccumulateValue = SaveDataManager.GetInt(SAVE_KEY, subKey, 0));
        }

        private static Quest CreateQuest(string id, string name, string description, string eventType, int target, int rewardMinutes)
        {
            SubQuest subQuest = new SubQuest(description, new ObjectiveTargetValue(eventType, target));
            return new Quest(id, name, new[] { subQuest }, new Reward(rewardMinutes));
        }

        #endregion

        #region Public Methods

        public List<Quest> GetQuests()
        {
            return m_quests;
        }

        public void SendQuestObjectiveEvent(string eventType, TargetValueMetadata metadata)
        {
            foreach (Quest quest in m_quests)
            {
                if (quest.IsActive)
                {
                    ForEachObjective(quest, (objective, subKey) =>
                    {
                        if (objective.HandleEvent(eventType, metadata))
                        {
                            SaveDataManager.SetInt(SAVE_KEY, subKey, objective.AccumulateValue);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Starts the quest over: every objective back to 0, so it is active again.
        /// </summary>
        public void ResetQuest(Quest quest)
        {
            ForEachObjective(quest, (objective, subKey) =>
            {
                objective.AccumulateValue = 0;
                SaveDataManager.SetInt(SAVE_KEY, subKey, 0);
            });
        }

        #endregion

        /// <summary>
        /// Visits the objectives of one quest, or of all quests when quest is null, with their save
        /// sub-key.
        /// </summary>
        private void ForEachObjective(Quest quest, System.Action<ObjectiveTargetValue, string> action)
        {
            foreach (Quest q in m_quests)
            {
                if (quest != null && q != quest)
                {
                    continue;
                }
                for (int i = 0; i < q.SubQuests.Count; i++)
                {
                    List<ObjectiveTargetValue> objectives = q.SubQuests[i].Objectives;
                    for (int j = 0; j < objectives.Count; j++)
                    {
                        action(objectives[j], q.Id + "_" + i + "_" + j);
                    }
                }
            }
        }
    }
}
