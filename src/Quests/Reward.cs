namespace Quests
{
    /// <summary>
    /// A quest's reward. MissionCell reads Ammount as minutes of the fishermen's total earnings.
    /// </summary>
    public class Reward
    {
        private readonly int m_ammount;

        public int Ammount { get { return m_ammount; } }

        public Reward(int ammount)
        {
            m_ammount = ammount;
        }
    }
}
