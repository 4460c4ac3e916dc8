namespace Quests
{
    /// <summary>
    /// What a quest objective event carries: the amount it adds to a target-value objective.
    /// </summary>
    public class TargetValueMetadata
    {
        private readonly int m_value;

        public int Value { get { return m_value; } }

        public TargetValueMetadata(int value)
        {
            m_value = value;
        }
    }
}
