using Core.Audio;
using Core.Utils;
using Quests;
using UnityEngine;

/// <summary>
/// Lists the missions, one MissionCell per quest of the QuestSystem, with their progress.
/// </summary>
public class MissionsPopup : PopupBase
{
    [SerializeField] private MissionCell m_cellPrefab;
    [SerializeField] private Transform m_content;

    protected override void Start()
    {
        base.Start();
        foreach (Quest quest in QuestSystem.Instance.GetQuests())
        {
            MissionCell cell = Instantiate(m_cellPrefab, m_content, false);
            cell.Configure(quest);
        }
    }

    public void OnClosePressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_NEGATIVE, AudioChannels.CHANNEL_SFX, 1f);
        Close();
    }
}
