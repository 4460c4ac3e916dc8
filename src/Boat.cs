using System;
using System.Collections;
using System.Collections.Generic;

public class Boat : Core.Utils.BaseBehaviour
{
    public void SetId(int boatId) { throw new System.NotImplementedException(); }
    public void AddFisherman(Fisherman fisherman) { throw new System.NotImplementedException(); }
    public void Intro() { throw new System.NotImplementedException(); }
    public void Retire(System.Action onFinished) { throw new System.NotImplementedException(); }
}
