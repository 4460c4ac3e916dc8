using System;
using System.Collections;
using System.Collections.Generic;

public class IdleFishingSaveManager : Core.Utils.SaveDataManager
{
}
