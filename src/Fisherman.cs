using System;
using Core.Utils;
using UI;

/// <summary>
/// A fisherman (or, as PrestigeFisherman, a prestige creature). Its profile follows its upgrade:
/// buying a level updates level and earnings and raises Upgraded. The rod animations play on the
/// UIAnimator of its model, and each callback runs when its clip ends.
/// </summary>
public class Fisherman : BaseBehaviour
{
    private const string ANIM_IDLE = "Idle";
    private const string ANIM_PULL = "Pull";
    private const string ANIM_CAST = "Cast";
    private const string ANIM_OPERATING = "Operating";

    /// <summary>
    /// The player's own character; its fish fly with the player's fixed force.
    /// </summary>
    [UnityEngine.SerializeField] private bool m_isPlayer;

    private UIAnimator m_animator;
    private FishermanProfile m_profile;

    public FishermanProfile Profile { get { return m_profile; } }

    public event Action Upgraded;

    protected override void Awake()
    {
        base.Awake();
        m_animator = GetComponentInChildren<UIAnimator>(true);
        GameEvents.UpgradePurchased += HandleUpgradePurchased;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.UpgradePurchased -= HandleUpgradePurchased;
    }

    public void Init(FishermanProfile profile)
    {
        m_profile = profile;
    }

    public bool IsPlayer()
    {
        return m_isPlayer;
    }

    public float GetCurrentAnimationLenght()
    {
        return m_animator.GetAnimator().GetCurrentAnimatorStateInfo(0).length;
    }

    public void PlayIdleAnimation()
    {
        m_animator.PlayAnimation(ANIM_IDLE);
    }

    public void PlayPullAnimation(Action onFinished)
    {
        m_animator.PlayAnimation(ANIM_PULL, onFinished);
    }

    public void PlayCastAnimation(Action onFinished)
    {
        m_animator.PlayAnimation(ANIM_CAST, onFinished);
    }

    /// <summary>
    /// The loop of a fisherman running a machine (crane, net, plunger).
    /// </summary>
    public void PlayOperatingAnimation(Action onFinished)
    {
        m_animator.PlayAnimation(ANIM_OPERATING, onFinished);
    }

    private void HandleUpgradePurchased(UpgradeId upgradeId)
    {
        if (m_profile != null && m_profile.upgradeId == upgradeId)
        {
            m_profile.level = UpgradesManager.Instance.GetLevel(upgradeId);
            m_profile.earningsPerSecond = UpgradesManager.Instance.GetEarningsPerSecond(upgradeId, -1);
            if (Upgraded != null)
            {
                Upgraded();
            }
        }
    }
}
