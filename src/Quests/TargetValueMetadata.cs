using System;
using System.Collections;
using System.Collections.Generic;

namespace Quests
{
    public class TargetValueMetadata
    {
        public TargetValueMetadata(int value) { throw new System.NotImplementedException(); }
    }
}
