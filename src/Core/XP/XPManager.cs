using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.XP
{
    public class XPManager : Core.Utils.MonoSingleton<Core.XP.XPManager>
    {
        protected override void Init() { }
        public int GetXP() { throw new System.NotImplementedException(); }
        public int GetLevel() { throw new System.NotImplementedException(); }
        public int GetNextLevelXPForLevel() { throw new System.NotImplementedException(); }
        public void CheckLevelUpSinceReturning() { throw new System.NotImplementedException(); }
        public bool CheckLevelUp(int xp) { throw new System.NotImplementedException(); }
        public void LeftOverXP(int xp) { throw new System.NotImplementedException(); }
        public bool HasUserHitLevelCap() { throw new System.NotImplementedException(); }
        public void SetXPToLevelCap() { throw new System.NotImplementedException(); }
    }
}
