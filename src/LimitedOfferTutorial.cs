using UnityEngine;

/// <summary>
/// The hint that points at a flying offer: it follows its target and goes when the target does
/// (tapped or flown away).
/// </summary>
public class LimitedOfferTutorial : MonoBehaviour
{
    private Transform m_target;

    public void SetTarget(Transform target)
    {
        m_target = target;
        transform.position = target.position;
    }

    private void Update()
    {
        if (m_target == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = m_target.position;
    }
}
