using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : UnityEngine.Component
    {
        public void AddForce(UnityEngine.Vector2 force) { throw new System.NotImplementedException(); }
        public void AddTorque(float torque) { throw new System.NotImplementedException(); }
    }
}
