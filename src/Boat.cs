using System;
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using UI;
using UnityEngine;

/// <summary>
/// A boat with one fishing station per seat (the prefab is chosen by crew size). AddFisherman
/// seats the next fisherman on the next free station; Intro sails in and starts the stations
/// fishing; Retire stops them (each pays out its last catch) and sails out before onFinished.
/// </summary>
public class Boat : BaseBehaviour
{
    private const string ANIM_INTRO = "Intro";
    private const string ANIM_OUTRO = "Outro";
    private const string SORTING_LAYER_PREFIX = "BoatLine";

    [SerializeField] private FishingStation[] m_stations;

    /// <summary>
    /// Optional: a boat without one appears and leaves at once.
    /// </summary>
    [SerializeField] private UIAnimator m_animator;

    private readonly List<Fisherman> m_fishermen = new List<Fisherman>();
    private int m_id;

    /// <summary>
    /// Boat 0 draws on "BoatLine1", boat 1 on "BoatLine2" and so on.
    /// </summary>
    public void SetId(int boatId)
    {
        m_id = boatId;
    }

    public void AddFisherman(Fisherman fisherman)
    {
        FishingStation station = m_stations[m_fishermen.Count];
        m_fishermen.Add(fisherman);
        station.SetFisherman(fisherman);
        station.SetSortingLayer(SORTING_LAYER_PREFIX + (m_id + 1));
    }

    public void Intro()
    {
        if (m_animator != null)
        {
            m_animator.PlayAnimation(ANIM_INTRO);
        }
        for (int i = 0; i < m_fishermen.Count; i++)
        {
            m_stations[i].Activate(true);
        }
    }

    public void Retire(Action onFinished)
    {
        StartCoroutine(RetireRoutine(onFinished));
    }

    /// <summary>
    /// Waits for the outro and for the fishermen's last pull, whose catch pays out through this
    /// boat's stations, so those are still there.
    /// </summary>
    private IEnumerator RetireRoutine(Action onFinished)
    {
        for (int i = 0; i < m_fishermen.Count; i++)
        {
            m_stations[i].Activate(false);
        }

        float wait = 0f;
        if (m_animator != null)
        {
            m_animator.PlayAnimation(ANIM_OUTRO);
            wait = m_animator.GetAnimator().GetCurrentAnimatorStateInfo(0).length;
        }
        foreach (Fisherman fisherman in m_fishermen)
        {
            wait = Math.Max(wait, fisherman.GetCurrentAnimationLenght());
        }

        yield return new WaitForSeconds(wait);
        yield return null;

        onFinished();
    }
}
