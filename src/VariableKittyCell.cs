using System;
using System.Collections;
using System.Collections.Generic;

public class VariableKittyCell : Core.Utils.BaseBehaviour
{
    protected virtual void OnButtonClick() { throw new System.NotImplementedException(); }
}
