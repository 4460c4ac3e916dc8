/*
 * Builds a list of boost cells from the serialized upgrade list and keeps a row of timed bars for
 * the boosts that are running. When the app pauses it saves each bar's remaining seconds, and on
 * start or resume it rebuilds the bars from storage. Start creates the cells first, because
 * RestorePowerUpBars finds each saved boost through them. Pause writes a timestamp along with the
 * per-boost times. GetElapsedTime measures the gap from that timestamp, and both resume and the
 * offline-earning query use it. A resume that arrives while an ad is showing is ignored, so the
 * bars are not rebuilt during an ad.
 */
using System;
using System.Collections.Generic;
using Core.Events;
using Core.Utils;
using IdleFishingServerObjects;
using UnityEngine;
using UnityEngine.UI;

public class BoostScrollView : BaseBehaviour
{
    [SerializeField]
    private List<BoostScriptable> m_upgrades;

    [SerializeField]
    private BoostCell m_cellPrefab;

    [SerializeField]
    private RectTransform m_content;

    [SerializeField]
    private RectTransform m_boostBars;

    [SerializeField]
    private BoostBar m_barPrefab;

    private List<BoostCell> m_cells = new List<BoostCell>();

    private List<BoostBar> m_activeBars = new List<BoostBar>();

    private bool             m_adShowing;
    /// <summary>
    /// Set in Awake, so Instance returns the most recently awakened view.
    /// </summary>
    private static BoostScrollView s_currentInstance;

    public static BoostScrollView Instance
    {
        get
        {
            return s_currentInstance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        s_currentInstance = this;
        // Each subscription here has a matching removal in OnDestroy; keep the two lists paired.
        Evrario.Utils.EvrarioEvents.GameSettingsUpdated += HandleGamesSettingsUpdated;
        GameEvents.PrePause += HandlePrePause;
        AdEvents.AdStartedShow += HandleAdStarted;
        AdEvents.AdShown += HandleAdShown;
        AdEvents.CrossPromotionAdStartedShow += HandleAdStarted;
        AdEvents.CrossPromotionAdShown += HandleAdShown;
        GameEvents.UpgradeInitialised += UpgradeInitialised;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.PrePause -= HandlePrePause;
        Evrario.Utils.EvrarioEvents.GameSettingsUpdated -= HandleGamesSettingsUpdated;
        AdEvents.AdStartedShow -= HandleAdStarted;
        AdEvents.AdShown -= HandleAdShown;
        AdEvents.CrossPromotionAdStartedShow -= HandleAdStarted;
        AdEvents.CrossPromotionAdShown -= HandleAdShown;
        GameEvents.UpgradeInitialised -= UpgradeInitialised;
    }

    private void UpgradeInitialised(UpgradeId type)
    {
        TryShowBoostCells();
    }

    protected override void OnReEnable()
    {
        base.OnReEnable();
        TryShowBoostCells();
    }

    public void TryShowBoostCells()
    {
        foreach (var cell in m_cells)
        {
            cell.TryShow();
        }
    }

    protected override void Start()
    {
        base.Start();
        // Sorting before the cells are made means cell i holds the boost at sorted position i,
        // which is the order HandleGamesSettingsUpdated reuses.
        m_upgrades.Sort();
        for (int i = 0; i < m_upgrades.Count; i++)
        {
            var cell = Instantiate(m_cellPrefab, m_content, false);
            cell.Configure(m_upgrades[i], BoostActive);
            cell.TryShow();
            m_cells.Add(cell);
        }

        RestorePowerUpBars();
        TryShowBoostCells();
    }

    private void HandleAdStarted()
    {
        m_adShowing = true;
    }

    private void HandleAdShown(string location)
    {
        m_adShowing = false;
    }

    private void HandleGamesSettingsUpdated()
    {
        // Settings can change the sort order, so cell i is reconfigured with whatever boost now
        // sorts at i; this needs at least as many entries as cells, which Start ensures by making
        // one cell per entry.
        m_upgrades.Sort();
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Configure(m_upgrades[i], BoostActive);
        }
    }

    /// <summary>
    /// Milliseconds since the pause timestamp; the current time is the fallback value and a stored
    /// 0 also counts as now, so with no timestamp the result is about 0.
    /// </summary>
    long GetElapsedTime()
    {
        long lastSuspendTimeStamp = SaveDataManager.GetLong("suspend_timestamp_power", Date.GetEpochTimeMills());
        if (lastSuspendTimeStamp == 0)
        {
            lastSuspendTimeStamp = Date.GetEpochTimeMills();
        }
        return Date.GetEpochTimeMills() - lastSuspendTimeStamp;
    }

    public void RemoveBar(BoostBar bar)
    {
        // Only stops tracking the bar, so it is no longer saved or extended; its GameObject is
        // left alone.
        m_activeBars.Remove(bar);
    }

    private void RestorePowerUpBars()
    {
        // Whole seconds, matching the saved times: 300 s saved and 120 s away gives a 180 s bar,
        // 400 s away gives none, and a negative elapsed time restores nothing.
        int elapsedSeconds = (int)(GetElapsedTime() / 1000);
        for (int i = 0; i < (int)BoostId.NUM_OF; i++)
        {
            int lastRemainingTime = SaveDataManager.GetInt("power_up_time_remain_", ((BoostId)i).ToString(), 0);
            int startTime         = SaveDataManager.GetInt("power_up_start_time_", ((BoostId)i).ToString(), 0);
            int remainingTime     = lastRemainingTime - elapsedSeconds;
            if (remainingTime > 0 && lastRemainingTime > 0 && elapsedSeconds >= 0)
            {
                for (int j = 0; j < m_cells.Count; j++)
                {
                    BoostScriptable boost = m_cells[j].GetBoost();
                    // Only the first cell with this id gets a bar; a saved boost with no cell is
                    // dropped.
                    if ((int)boost.boostId == i)
                    {
                        var bar = Instantiate(m_barPrefab, m_boostBars, false);
                        bar.Configure(boost, this);
                        bar.SetTime(remainingTime, startTime);
                        m_activeBars.Add(bar);
                        GameEvents.SendPowerUpActivated(boost, true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the milliseconds of away time, capped by the settings maximum, during which this
    /// boost was still running: 60 s saved and 200 000 ms away gives 60 000, while 30 000 ms away
    /// gives 30 000.
    /// </summary>
    public long GetTimeAwayForOfflineEarning(BoostId boost)
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        long maxOffTime=  gameSettings.whileYouAreAwayTimes.maxTime;
        

        long timeOffInMilliseconds = GetElapsedTime();

        if (timeOffInMilliseconds > maxOffTime)
        {
            timeOffInMilliseconds = maxOffTime;
        }

        long remainingTime = SaveDataManager.GetInt("power_up_time_remain_", boost.ToString(), 0) * 1000;
        long timeLeft      = remainingTime - timeOffInMilliseconds;

        if (timeLeft <= 0)
        {
            return remainingTime;
        }

        return timeOffInMilliseconds;
    }

    private void SaveRemainingPowerupTime()
    {
        // Zeroing every boost first keeps a boost whose bar has ended from leaving an old time in
        // storage.
        for (int i = 0; i < (int)BoostId.NUM_OF; i++)
        {
            SaveDataManager.SetInt("power_up_time_remain_", ((BoostId)i).ToString(), 0);
            SaveDataManager.SetInt("power_up_start_time_", ((BoostId)i).ToString(), 0);
        }

        for (int i = 0; i < m_activeBars.Count; i++)
        {
            var boost = m_activeBars[i].GetBoost();
            SaveDataManager.SetInt("power_up_time_remain_", boost.boostId.ToString(), m_activeBars[i].GetRemainingTime());
            SaveDataManager.SetInt("power_up_start_time_", boost.boostId.ToString(), m_activeBars[i].GetStartTime());
        }
    }

    /// <summary>
    /// Reads the value saved at the last pause, in seconds, not a bar's live time.
    /// </summary>
    public int GetRemainingPowerUpTime(BoostScriptable boost)
    {
        return SaveDataManager.GetInt("power_up_time_remain_", boost.boostId.ToString(), 0);
    }

    public int GetRemainingPowerUpTime(BoostId boost)
    {
        return SaveDataManager.GetInt("power_up_time_remain_", boost.ToString(), 0);
    }

    private void BoostActive(BoostScriptable boost)
    {
        for (int i = 0; i < m_activeBars.Count; i++)
        {
            // Bars match by the boost object itself; a repeat activation adds the duration divided
            // by 1000 to that bar (30 000 adds 30) rather than making a second bar.
            if (m_activeBars[i].GetBoost() == boost)
            {
                m_activeBars[i].AddTime(boost.GetDuration() / 1000);
                return;
            }
        }
        var bar = Instantiate(m_barPrefab, m_boostBars, false);
        bar.Configure(boost, this);
        m_activeBars.Add(bar);
    }

    private void HandlePrePause(bool paused)
    {
        if (paused)
        {
            // The timestamp is written first so that GetElapsedTime on resume measures from this
            // moment.
            SaveDataManager.SetLong("suspend_timestamp_power", Date.GetEpochTimeMills());
            SaveRemainingPowerupTime();
        }
        else if (!m_adShowing)
        {
            // These deactivation events balance the activations sent by RestorePowerUpBars, which
            // then rebuilds the bars from the saved values minus the time away.
            for (int i = m_activeBars.Count - 1; i >= 0; i--)
            {
                GameEvents.SendPowerUpActivated(m_activeBars[i].GetBoost(), false);
                Destroy(m_activeBars[i].gameObject);
            }

            m_activeBars.Clear();
            RestorePowerUpBars();
        }
    }
}
