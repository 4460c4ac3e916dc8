/*
 * Works out how many onboarding levels to skip after fails, using the first skip setting whose
 * fail threshold covers the fail count, and trims the jump so it lands before finishLevelNumber.
 */
namespace Evrario
{
    public static class OnboardingLevelSkipExtensions
    {
        public static int GetLevelsToSkip(this LanneVik.GameSettings.OnboardingLevelSkipSettings obj, int levelNumber, int fails)
        {
            int skip = 0;

            if(levelNumber >= obj.startLevelNumber && levelNumber < obj.finishLevelNumber)
            {
                foreach(LanneVik.GameSettings.OnboardingLevelSkipSettings.SkipSetting skipSetting in obj.skipSettings)
                {
                    // Settings are checked in array order and the first one whose failCount is at
                    // least fails wins. If none matches, skip stays 0.
                    if(fails <= skipSetting.failCount)
                    {
                        skip = skipSetting.levelsToSkip;

                        if(levelNumber + skipSetting.levelsToSkip >= obj.finishLevelNumber)
                        {
                            // Example: finish 10, level 8, skip 3 gives 11 - 9 = 2 over, so skip
                            // becomes 1 and play lands on level 9.
                            int overLevelCount = (levelNumber + skipSetting.levelsToSkip) - (obj.finishLevelNumber - 1);
                            skip -= overLevelCount;
                        }

                        break;
                    }
                }
            }

            return skip;
        }
    }
}
