/*
 * Shows a cross-promotion ad on the attached CrossPromotion component when the object starts or is
 * re-enabled, and reports clicks to analytics. Init must set the locations before Start, because
 * TryShowAd looks up the promo location's settings and plays only when online and all three checks
 * pass.
 */
using Core.Analytics;
using Core.Utils;
using Evrario;
using System.Collections.Generic;
using UnityEngine;

public class CrossPromotionAmbient : BaseBehaviour
{
	private CrossPromotion m_crossPromotion;

	private string m_crossPromoLocation;

	private string m_analyticsLocation;

	private bool m_started;

	private bool m_initialized;

	private List<CrossPromotion.VisualDependency> m_visualDependencies;

	public void PressedButton()
	{
		// Records the press on the component, then reports the current ad's name with the
		// analytics location.
		m_crossPromotion.PressedAd();
		string currentAdAnalyticName = m_crossPromotion.GetCurrentAdAnalyticName();
		List<Dispatcher.Param> list = new List<Dispatcher.Param>();
		list.Add(new Dispatcher.Param("name", currentAdAnalyticName));
		list.Add(new Dispatcher.Param("location", m_analyticsLocation));
		Dispatcher.SendEvent("ambient_video_clicked", list.ToArray());
	}

	public void Init(string crossPromoLocation, string analyticsLocation, List<CrossPromotion.VisualDependency> dependencies = null)
	{
		m_analyticsLocation = analyticsLocation;
		m_crossPromoLocation = crossPromoLocation;
		m_visualDependencies = dependencies;
	}

	protected override void Start()
	{
		base.Start();
		TryShowAd();
		// Set only after the first attempt, so OnEnable, which Unity runs before Start, skips the
		// first enable instead of trying twice.
		m_started = true;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (m_started)
		{
			TryShowAd();
		}
	}

	private void TryShowAd()
	{
		if (m_crossPromotion == null)
		{
			m_crossPromotion = GetComponent<CrossPromotion>();
		}
		// Hiding first leaves the ad hidden whenever any check below fails.
		m_crossPromotion.Hide();
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			CrossPromotionLocation locationSettings = MonoSingleton<CrossPromotionManager>.Instance.GetLocationSettings(m_crossPromoLocation);
			if (locationSettings != null && locationSettings.CanShow() && locationSettings.CanShow_BootsBetween() && locationSettings.CanShow_TimeBefore())
			{
				// Initialize runs once, on the first call that may show the ad.
				if (!m_initialized)
				{
					m_crossPromotion.Initialize(m_crossPromoLocation, m_visualDependencies);
					// Dependencies passed to later Init calls are never used once initialized.
					m_visualDependencies = null;
					m_initialized = true;
				}
				m_crossPromotion.PlayAd(null, null, true);
			}
		}
	}
}
