/*
 * Shows a floating "+$" label for an amount of money, plays its clip at a random pitch, then
 * drifts the label up one world unit while fading it out over FADE_TIME before handing it back to
 * a shared pool. Spawn builds the pool on first use, takes an element, places it and calls
 * Configure with fromPool set, and Configure starts the FadeUp coroutine. SpawnLoads splits one
 * total into several Spawn calls spaced by random waits, run on CoroutineHelper because the static
 * methods have no instance to host the coroutine.
 */
using Core;
using Core.Audio;
using Core.Utils;
using System.Collections;
using Ui = UI;
using UnityEngine;
using UnityEngine.UI;

public class MoneyEarned : BaseBehaviour
{
    public const string PREFAB_NAME = "Prefabs/Widgets/MoneyEarned";

    private const float MIN_PITCH = 0.9f;
    private const float MAX_PITCH = 1.1f;

    /// <summary>
    /// Shared by every instance and null until the first Spawn call creates it with the prefab
    /// loaded from PREFAB_NAME.
    /// </summary>
    private static Pool s_prefabPool;

    private const float FADE_TIME = 1.00f;

    public const float BIG_SCALE = 2f;

    [SerializeField]
    private Text m_amount;

    [SerializeField]
    private AudioClipReference m_audio;

    [SerializeField]
    private AudioSource m_audioSource;

    /// <summary>
    /// FadeUp reads this at the end to decide whether to return the label to s_prefabPool.
    /// </summary>
    private bool m_fromPool;

    public void Configure ( BigInteger amount, bool isBig = false, bool fromPool = false)
    {
        m_audioSource.clip = m_audio.audioClip;
        m_audioSource.pitch = Random.Range(MIN_PITCH, MAX_PITCH);
        m_audioSource.Play();

        // The shown figure is the incoming amount times DoubleValue.GetValue(), so callers pass
        // the unscaled amount.
        amount *= DoubleValue.GetValue();
        m_amount.text = "+$" + Kitty.Instance.GetStringAmount(amount, m_amount.fontSize, true);
        // Pooled labels keep their last scale, so it is reset before BIG_SCALE is applied;
        // otherwise a reused big label would stay doubled.
        m_amount.transform.localScale = Vector3.one;
        if (isBig)
        {
            m_amount.transform.localScale *= BIG_SCALE;
        }
        
        m_fromPool = fromPool;
        StartCoroutine( FadeUp());
    }

	private IEnumerator FadeUp ()
	{
        float timer = 0;
        Color startColour = m_amount.color;
        // Alpha is forced to 1 because a reused label finished its last fade at alpha 0.
        startColour.a = 1;
        Color fadeToColour = startColour;
        fadeToColour.a = 0;

        Vector3 startPos = transform.position;

        while (timer < FADE_TIME)
        {
            timer += Time.deltaTime;
            // On the last frame delta can pass 1, but Color.Lerp and Vector3.Lerp clamp t to 0..1,
            // so the label ends exactly transparent and one unit up.
            float delta = timer / FADE_TIME;
            m_amount.color = Color.Lerp(startColour, fadeToColour, delta);
            transform.position = Vector3.Lerp(startPos, startPos + Vector3.up, delta);
            yield return null;
        }

        if(m_fromPool)
        {
            s_prefabPool.ReturnElement(this);
        }
	}

    public static void Spawn (BigInteger amount, Vector3 worldPosition, bool big = false)
    {
        // Amounts of zero or below spawn nothing, which is why SpawnAmountWithInterval raises its
        // share to at least 1.
        if (amount > 0)
        {
            if (s_prefabPool == null)
            {
                MoneyEarned moneyPrefab = Resources.Load<MoneyEarned>(PREFAB_NAME);
                s_prefabPool = new Pool(true, moneyPrefab, 10, Ui.ScreenManager.Instance.GetCanvas().transform);
            }

            MoneyEarned instance = s_prefabPool.GetElement<MoneyEarned>();
            worldPosition.z = 0;
            instance.transform.position = worldPosition;
            instance.Configure(amount, big, true);
        }
    }

    public static void SpawnLoads (BigInteger value, Vector3 worldPos, int spawnNumber, float intervalTime, bool hapticFeedback = false)
    {
        // Each spawn gets value / spawnNumber, so the total shown can come out below value when
        // the division leaves a remainder.
        CoroutineHelper.Instance.Run(SpawnAmountWithInterval(value / spawnNumber, worldPos, spawnNumber, intervalTime, hapticFeedback));
    }

    private static IEnumerator SpawnAmountWithInterval (BigInteger value, Vector3 worldPos, int spawnNumber, float intervalTime, bool hapticFeedback = false)
    {
        int spawnCount = 0;

        while (spawnCount < spawnNumber)
        {
            spawnCount++;
            value = value <= 0 ? 1 : value;
            Spawn(value, worldPos, false);

            if(hapticFeedback)
            {
                HapticFeedbackManager.LIGHT_IMPACT_HAPTIC.Trigger(false);
            }

            // The wait is random between 0 and intervalTime, so spawns arrive unevenly, and a wait
            // also follows the final spawn.
            yield return new WaitForSeconds(Random.Range(0f, intervalTime));
        }
    }
}
