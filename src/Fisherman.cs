using System;
using System.Collections;
using System.Collections.Generic;

public class Fisherman : Core.Utils.BaseBehaviour
{
    public FishermanProfile Profile { get; }
    public event System.Action Upgraded;
    public void Init(FishermanProfile profile) { throw new System.NotImplementedException(); }
    public bool IsPlayer() { throw new System.NotImplementedException(); }
    public float GetCurrentAnimationLenght() { throw new System.NotImplementedException(); }
    public void PlayIdleAnimation() { throw new System.NotImplementedException(); }
    public void PlayPullAnimation(System.Action onFinished) { throw new System.NotImplementedException(); }
    public void PlayCastAnimation(System.Action onFinished) { throw new System.NotImplementedException(); }
    public void PlayOperatingAnimation(System.Action onFinished) { throw new System.NotImplementedException(); }
}
