using Core;
using Core.Audio;
using Core.Utils;
using UnityEngine;
using IdleFishingServerObjects;

public class SeaObjectFish : SeaObject
{
    private float m_previousY;
    private bool m_flipped;

    private BigInteger m_reward = new BigInteger();
    private bool m_rewardInFall;

    private SpriteRenderer m_renderer;

    protected override void Awake ()
    {
        base.Awake();

        // Starting at MinValue means the first Update can never see a fall.
        m_previousY = float.MinValue;
        m_renderer = GetComponent<SpriteRenderer>();
    }

    public void SetSortingLayer ( string sortingLayer )
    {
        m_renderer.sortingLayerID = SortingLayer.NameToID( sortingLayer );
    }

    /// <summary>
    /// index is expected within 0..baitLevel, so percentToCalculate is usually 0..100 plus the
    /// odd-level bump.
    /// </summary>
    public void Configure ( int index, int baitLevel, bool rewardInfall = true )
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        int percentToCalculate;
        if (baitLevel == 0)
        {
            // Division by zero is bad.  We already know we caught a fish, so the bait level of these fish should be 1 or higher.
            baitLevel = 1;
            percentToCalculate = 100;
        }
        else
        {
            // Each tier in the bait is 2 trails long, except for the first one.
            // [1] is the only one of a kind, [2, 3] is the next tier etc.
            percentToCalculate = (index * 100) / baitLevel;

            if (baitLevel % 2 != 0 && baitLevel != -1)
            {
                // Bump up this bait's percentage by up to 1/<lowest bait tier in current trail>
                percentToCalculate += 100 / (baitLevel + 1);
            }
        }

        BigInteger targetValue = UpgradesManager.Instance.GetTargetEarningsPerFish( -1 );

        // Reward lies between the lower and upper percent of target earnings. E.g. target 1000,
        // bounds 50 and 150, percent 91: 500 + 1000*91/100 = 1410.
        BigInteger lowerPercent = gameSettings.gameplaySettings.baitSettings.baitLowerPercent * targetValue / 100;
        BigInteger upperPercent = gameSettings.gameplaySettings.baitSettings.baitUpperPercent * targetValue / 100;

        // Get the percentage the fish should be within the range of the two percentages
        BigInteger percentage = ((upperPercent - lowerPercent) * percentToCalculate) / 100;       
        m_reward = lowerPercent + percentage;
        m_rewardInFall = rewardInfall;
    }

    public BigInteger GetRewardAmount()
    {
        return m_reward;
    }
    
    protected override void Update ()
    {
        base.Update();
        if(m_rewardInFall)
        {
            if(!m_flipped)
            {
                // just started to fall back into the pond, give reward
                if(m_previousY > transform.position.y)
                {
                    m_flipped = true;
                    SetCaught();
                }
            }
            m_previousY = transform.position.y;
        }
    }

    private void SetCaught ()
    {
        MoneyEarned.Spawn(m_reward, transform.position);
        // m_reward is overwritten with the doubled value, so GetRewardAmount returns the doubled
        // amount after payout.
        Kitty.Instance.AddToKitty(m_reward = m_reward * DoubleValue.GetValue());
    }
}
