using System;
using System.Collections;
using System.Collections.Generic;

public class LimitedOfferTutorial : UnityEngine.MonoBehaviour
{
    public void SetTarget(UnityEngine.Transform target) { throw new System.NotImplementedException(); }
}
