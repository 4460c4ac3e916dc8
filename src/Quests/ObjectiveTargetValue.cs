namespace Quests
{
    /// <summary>
    /// Counts the values of the objective events of its type until the target is reached, e.g.
    /// "TapXTimes" with target 100 completes on the hundredth tap.
    /// </summary>
    public class ObjectiveTargetValue
    {
        private readonly string m_eventType;
        private readonly int m_targetValue;
        private int m_accumulateValue;

        public string EventType { get { return m_eventType; } }
        public int TargetValue { get { return m_targetValue; } }
        public int AccumulateValue { get { return m_accumulateValue; } set { m_accumulateValue = value; } }
        public bool IsComplete { get { return m_accumulateValue >= m_targetValue; } }

        public ObjectiveTargetValue(string eventType, int targetValue)
        {
            m_eventType = eventType;
            m_targetValue = targetValue;
        }

        /// <summary>
        /// Returns whether the event counted: it must be of this type and the target not yet met.
        /// </summary>
        public bool HandleEvent(string eventType, TargetValueMetadata metadata)
        {
            if (IsComplete || eventType != m_eventType)
            {
                return false;
            }
            m_accumulateValue += metadata.Value;
            return true;
        }
    }
}
