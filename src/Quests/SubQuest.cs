using System.Collections.Generic;

namespace Quests
{
    /// <summary>
    /// One step of a quest; complete when all its objectives are. Description is a format string
    /// that MissionCell fills with the first objective's target value.
    /// </summary>
    public class SubQuest
    {
        private readonly string m_description;
        private readonly List<ObjectiveTargetValue> m_objectives;

        public string Description { get { return m_description; } }
        public List<ObjectiveTargetValue> Objectives { get { return m_objectives; } }

        public bool IsComplete
        {
            get { return m_objectives.TrueForAll(objective => objective.IsComplete); }
        }

        public SubQuest(string description, params ObjectiveTargetValue[] objectives)
        {
            m_description = description;
            m_objectives = new List<ObjectiveTargetValue>(objectives);
        }

        /// <summary>
        /// The first objective that is a T, or the default when there is none.
        /// </summary>
        public T GetFirstObjectiveOfType<T>()
        {
            foreach (ObjectiveTargetValue objective in m_objectives)
            {
                if (objective is T found)
                {
                    return found;
                }
            }
            return default(T);
        }
    }
}
