/*
 * Sets the main camera's orthographic size from two inputs: a base size that grows with the number
 * of fishermen, and a temporary zoom driven by screen taps. The base size is computed once shortly
 * after Start and stored in m_currentOrthosize. Whenever an upgrade raises the fisherman count,
 * that base is recomputed and animated to. Each frame, Update blends the base toward a configured
 * zoom size by a smoothed tap weight, but skips this while an upgrade animation runs so the two
 * never write the camera in the same frame.
 */
using Core.Utils;
using System.Collections;
using IdleFishingServerObjects;
using UnityEngine;

public class CameraController : BaseBehaviour
{
    private const float START_ORTHOGRAPHIC = 5f;
    private const float START_LONG_ORTHOGRAPHIC = 5.6f;
    private const float END_ORTHAGRAPHIC = 6.4f;
    private const float END_LONG_ORTHOGRAPHIC = 7f;
    private const float ORTHAGRAPHIC_TIME = 2f;
    private const float TALL_MULTIPLIER = 1.2f;
    private const float TALL_THRESHOLD = 1.8f;

    /// <summary>
    /// Smoothed copy of m_currentWeight; this value, not the raw weight, drives the zoom.
    /// </summary>
    private float m_weightFollower;
    private float m_currentWeight;
    /// <summary>
    /// Seconds left before the tap weight starts to drain; each tap resets it.
    /// </summary>
    private float m_depletionTimer;
    private int m_numFishermen;
    private float m_startOrthosize;
    private float m_currentOrthosize;
    private float m_endOrthographic = END_ORTHAGRAPHIC;
    private bool m_doingCameraTransition;
    private int m_taps;

    protected override void Awake()
    {
        base.Awake();
		// Height over width, so portrait screens give values above 1; 2400 by 1080 gives about
		// 2.22, which passes TALL_THRESHOLD and selects the 5.6 to 7 range instead of 5 to 6.4.
		float aspectRatio = Screen.height / (float)Screen.width;
		bool taller = (aspectRatio > TALL_THRESHOLD);
        
        m_startOrthosize = taller ? START_LONG_ORTHOGRAPHIC : START_ORTHOGRAPHIC;
		m_endOrthographic = taller ? END_LONG_ORTHOGRAPHIC : END_ORTHAGRAPHIC;

        GameEvents.UpgradePurchased += UpgradePurchased;
		GameEvents.ScreenTapped += GameEvents_ScreenTapped;
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();

		GameEvents.UpgradePurchased -= UpgradePurchased;
		GameEvents.ScreenTapped -= GameEvents_ScreenTapped;
	}

    protected override void Start()
    {
        base.Start();
        StartCoroutine(CheckOrthographicSize());
    }

    private void UpgradePurchased(UpgradeId type)
    {
        int numFishermen = FishermenManager.Instance.GetNumFishermen();
        // Reacts only to the fisherman upgrade ids, and only when the
        // fisherman count has grown.
        if (type > UpgradeId.BAIT && type <= UpgradeId.FISHERMAN24 && numFishermen > m_numFishermen)
        {
            m_numFishermen = numFishermen;
            float startSize = m_currentOrthosize;
            // Mathf.Lerp clamps t to 0..1; on a tall screen with half of FISHERMAN_NUMBER hired, t
            // is 0.5 and the new size is 6.3.
            float endSize = Mathf.Lerp(m_startOrthosize, m_endOrthographic, m_numFishermen / (float)FishermenManager.FISHERMAN_NUMBER);

            // Stored before the animation starts, so that Update zooms from the new base once the
            // transition flag clears.
            m_currentOrthosize = endSize;
            StartCoroutine(AnimateOrthographicSize(startSize, endSize));
        }
    }

    private IEnumerator CheckOrthographicSize()
    {
        // The fisherman count is read 0.1 seconds after Start rather than at once.
        yield return new WaitForSeconds(0.1f);
        int numFishermen = FishermenManager.Instance.GetNumFishermen();
        m_currentOrthosize = Mathf.Lerp(m_startOrthosize, m_endOrthographic, (numFishermen / (float)FishermenManager.FISHERMAN_NUMBER));
        Camera.main.orthographicSize = m_currentOrthosize;
    }

    private IEnumerator AnimateOrthographicSize(float startSize, float endSize)
    {
        // Update returns early while this is set, so the tap zoom does not overwrite the animated
        // size.
        m_doingCameraTransition = true;
        float timer = 0;
        while (timer < ORTHAGRAPHIC_TIME)
        {
            timer += Time.deltaTime;

            float delta = timer / ORTHAGRAPHIC_TIME;
            Camera.main.orthographicSize = Mathf.Lerp(startSize, endSize, delta);
            yield return null;
        }
        m_doingCameraTransition = false;
        // Snaps to the exact target, since the timer on the last frame usually passes
        // ORTHAGRAPHIC_TIME.
        Camera.main.orthographicSize = endSize;
    }

    private void GameEvents_ScreenTapped()
    {
        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        IdleFishingGameSettings.CameraZoomingSettings settings = gameSettings.gameplaySettings.cameraZoomingSettings;
        // If new zooming settings exist
        if (settings != null )
        {
            //every time the player taps on the sea, add more weight
            m_currentWeight += (settings.tapAddedWeight);

            //every time the player taps on the sea, extend the time the camera starts to zommin or out
            m_depletionTimer = settings.depletionDelay / 1000f;
        }
    }

	protected override void Update()
	{
		base.Update();

        if (m_doingCameraTransition)
        {
            return;
        }

        IdleFishingGameSettings gameSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        IdleFishingGameSettings.CameraZoomingSettings settings = gameSettings.gameplaySettings.cameraZoomingSettings;
        // If new camera zoom settings exist
        if (settings != null){
            if (m_depletionTimer <= 0)
            {
				if (m_currentWeight > 0f)
				{
					// Drains every frame once the delay has run out, as long as the weight is
					// positive; the last step can leave it slightly below zero.
					m_currentWeight -= (settings.depletionRatio + Time.deltaTime);
				}
            }
            else
            {
                m_depletionTimer -= Time.deltaTime;
            }

            if (!Mathf.Approximately(m_weightFollower, m_currentWeight))
            {

                //how far do we need to travel                
                float diff = m_currentWeight - m_weightFollower;
                // Moves a fixed fraction of the remaining gap each frame. With a gap of 10 and
                // smoothRatio 5, the follower moves 2, then 1.6, and so on, so the speed depends
                // on frame rate.
                float moveRatio = diff / settings.smoothRatio;
                m_weightFollower += moveRatio;

                // Check how far zoomed current zoom is between threshold to target and adjust ortho size accordingly if more zoom is requested
                if (m_weightFollower > settings.weightThreshold)
                {
                    // Zero at weightThreshold and 1 at weightTarget; because Lerp clamps, any
                    // weight beyond the target holds the camera at zoomOrthoSize.
                    float ratio = (m_weightFollower - settings.weightThreshold)/(settings.weightTarget - settings.weightThreshold);
                    Camera.main.orthographicSize = Mathf.Lerp(m_currentOrthosize, settings.zoomOrthoSize, ratio);
                }
                else // Otherwise calculate zoom like how the game was originally
                {
                    Camera.main.orthographicSize = m_currentOrthosize;
                }

            }
        }
	}
}
