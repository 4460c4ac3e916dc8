/*
 * Shows a level number with a level-up animation and destroys its own object when the animation
 * completes.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : MonoBehaviour
{
    const string ANIM_LEVELUP = "LevelUp";
	
	[SerializeField] UIAnimator m_anim;
    [SerializeField] Text m_text;

    public void Configure(int level)
    {
        m_text.text = level.ToString();
        m_anim.PlayAnimation(ANIM_LEVELUP, () =>
        {
            Destroy(gameObject);
        });
    }
}
