/*
 * Makes an object fly up from the sea with a random sideways tilt and spin, and destroys it three
 * seconds after Start. Fling chooses a direction, random when NONE, picks horizontal and torque
 * ranges for it, chooses a force from the explosion, player or default range, then applies one
 * AddForce and one AddTorque to m_body.
 */
using System;
using System.Timers;
using Core.Utils;
using UnityEngine;

public class SeaObject : BaseBehaviour
{ 
    public enum Direction
    {
        NONE,
        RIGHT,
        LEFT
    };
    
    private const float KILL_AFTER_X_SECONDS = 3.0f;

    private const float UP_FORCE_MIN = 350.0f;
    private const float UP_FORCE_MAX = 450.0f;
    private const float EXPLOSION_FORCE_MIN = 450.0f;
    private const float EXPLOSION_FORCE_MAX = 550.0f;
    private const float UP_FORCE_PLAYER = 400.0f;
    private const float X_FORCE = 0.25f;
    private const float MIN_X_FORCE = 0.1f;
    private const float TORQUE_FORCE = 800.0f;

    [SerializeField]
    protected Rigidbody2D m_body;

    private Direction m_dir;

    protected override void Start()
    {
        base.Start();
        // The lifetime counts from Start, not from Fling.
        Destroy(gameObject, KILL_AFTER_X_SECONDS);
    }

    public void Fling(Direction direction = Direction.NONE, bool isPlayer = false, bool explosion = false )
    {
        if ( direction == Direction.NONE )
        {
            // Each side has an equal chance.
            m_dir = UnityEngine.Random.Range( 0.0f, 1.0f ) >= 0.5f ? Direction.LEFT : Direction.RIGHT;
        }
        else
        {
            m_dir = direction;
        }
        float minX = 0.0f;
        float maxX = 0.0f;
        float minTorque = 0.0f;
        float maxTorque = 0.0f;
        
        switch ( m_dir )
        {
            case Direction.RIGHT:
                // An explicit direction forces a drift of at least MIN_X_FORCE, while a random one
                // allows 0 to X_FORCE, so it can go straight up.
                if ( direction != Direction.NONE)
                {
                    minX = MIN_X_FORCE;
                }
                maxX = X_FORCE;
                // Negative torque is clockwise in Unity 2D, so objects flung right spin clockwise
                // and those flung left spin the other way.
                minTorque = -TORQUE_FORCE;
                maxTorque = 0f;
                break;
            case Direction.LEFT:
                minX = -X_FORCE;
                if ( direction != Direction.NONE ) 
                {
                    maxX = -MIN_X_FORCE;
                }
                minTorque = 0f;
                maxTorque = TORQUE_FORCE;
                break;
        }

        // get a randomised upard

        Vector3 upward = Vector3.up + new Vector3( UnityEngine.Random.Range( minX, maxX), 0f, 0f );

        // fling that fish dawg
        float force = 0;
        // An explosion overrides isPlayer.
        if ( explosion )
        {
            force = UnityEngine.Random.Range( EXPLOSION_FORCE_MIN, EXPLOSION_FORCE_MAX );
        }
        else
        {
            force = isPlayer ? UP_FORCE_PLAYER : UnityEngine.Random.Range( UP_FORCE_MIN, UP_FORCE_MAX );
        }
          
        // The vector is not normalized: x 0.2 with force 400 gives (80, 400), slightly longer than
        // the force alone.
        m_body.AddForce(upward * force);

        float torque = UnityEngine.Random.Range(minTorque, maxTorque);
        m_body.AddTorque(torque);

    }
}
