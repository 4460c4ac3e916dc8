// Stand-in for UnityEngine (the Unity engine): a 2D body under plain gravity, moved by the frame loop.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : UnityEngine.Component
    {
        #region Public Members

        public Rigidbody2D()
        {
            s_bodies.Add(this);
        }

        public UnityEngine.Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        /// <summary>A force acting for one physics step (Time.fixedDeltaTime) on a mass of 1, as Unity's ForceMode2D.Force.</summary>
        public void AddForce(UnityEngine.Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.fixedDeltaTime;
        }

        #endregion

        #region Internal Members

        internal static readonly List<Rigidbody2D> s_bodies = new List<Rigidbody2D>();

        /// <summary>Gravity changes the velocity, then the velocity moves the body.</summary>
        internal static void StepAll(float deltaTime)
        {
            s_bodies.RemoveAll(body => body.m_destroyed);
            foreach (Rigidbody2D body in s_bodies.ToArray())
            {
                if (body.gameObject != null && body.gameObject.activeInHierarchy)
                {
                    body.velocity = new Vector2(body.velocity.x, body.velocity.y + GRAVITY * body.gravityScale * deltaTime);
                    body.transform.position += (Vector3)body.velocity * deltaTime;
                }
            }
        }

        #endregion

        #region Private Members

        private const float GRAVITY = -9.81f;

        #endregion
    }
}
