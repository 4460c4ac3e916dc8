using System.Collections;
using Core.Events;
using Core.Utils;
using Evrario;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The boot scene's loading step. The server client, the save manager, the settings manager and
/// the product catalogue come up first; the main scene is loaded once the game settings and (when
/// online) the products have arrived and the cloud save has been fetched and merged into the saved
/// data, since its scripts read them in Start. Loading ends when the upgrades have arrived too:
/// then the boot postcard is offered and this component goes.
/// </summary>
public class Loading : BaseBehaviour
{
    public const string MAIN_SCENE = "Main";

    private bool m_productsArrived;

    private bool m_upgradesArrived;

    #region Unity Messages

    protected override void Start()
    {
        base.Start();
        gameObject.AddComponent<Server>();
        gameObject.AddComponent<IdleFishingSaveManager>();
        // Requests go out in turn: the cross-promotion and postcard data are there before the settings.
        gameObject.AddComponent<CrossPromotionManager>();
        gameObject.AddComponent<UI.PostcardManager>();
        gameObject.AddComponent<IdleFishingGameSettingsManager>();
        gameObject.AddComponent<Evrario.Market.SpecialOfferManager>();
        MarketEvents.ProductsFetched += OnProductsFetched;
        gameObject.AddComponent<Evrario.Market.ProductManager>();
        gameObject.AddComponent<IdleFishingSubscriptionManager>();
        FB.Init();
        StartCoroutine(Load());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MarketEvents.ProductsFetched -= OnProductsFetched;
        GameEvents.UpdatedUpgrades -= OnUpdatedUpgrades;
    }

    #endregion

    #region Private Methods

    private IEnumerator Load()
    {
        while (IdleFishingGameSettingsManager.Instance.GetGameSettings().gameplaySettings == null
            || (!m_productsArrived && Application.internetReachability != NetworkReachability.NotReachable))
        {
            yield return null;
        }
        bool storageFetched = false;
        EvrarioServer.GameStorageServer.GetGameStorage(storage =>
        {
            if (storage != null && storage.data != null)
            {
                SaveDataManager.HandleServerData(storage.data);
            }
            storageFetched = true;
        });
        while (!storageFetched)
        {
            yield return null;
        }
        GameEvents.UpdatedUpgrades += OnUpdatedUpgrades;
        SceneManager.LoadScene(MAIN_SCENE);
        while (!m_upgradesArrived)
        {
            yield return null;
        }
        UI.PostcardManager.Instance.TryToShowMessage(UI.PostcardManager.Location.BOOT, UI.ScreenManager.Instance.GetCanvas().transform);
        Destroy(this);
    }

    private void OnProductsFetched()
    {
        m_productsArrived = true;
    }

    private void OnUpdatedUpgrades()
    {
        m_upgradesArrived = true;
    }

    #endregion
}
