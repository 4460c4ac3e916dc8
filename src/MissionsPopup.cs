using System;
using System.Collections;
using System.Collections.Generic;

public class MissionsPopup : Core.Utils.PopupBase
{
}
