using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class Reward
    {
        public int Ammount { get; }
    }
}
