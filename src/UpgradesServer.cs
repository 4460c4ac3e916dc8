using Evrario;
using IdleFishingServerObjects;

/// <summary>
/// Fetches the game's upgrades through SysaLia.Upgrades (GET upgrades, kept on disk) and hands
/// them on as IdleFishingUpgrade documents, first from the cache, then from the server.
/// </summary>
public class UpgradesServer
{
    public interface IDelegate
    {
        void GotUpgrades(EvrarioUpgrade[] upgrades, bool cached);
    }

    private IDelegate m_delegate;

    public UpgradesServer(IDelegate d)
    {
        m_delegate = d;
    }

    public void RequestUpgrades()
    {
        BaseOptions options = new BaseOptions();
        options.requestGroupId = "upgrades";

        SysaLia.Upgrades.GetUpgrades(options, null, null,
            handler => m_delegate.GotUpgrades(handler.GetHits<IdleFishingUpgrade>().ToArray(), false),
            handler => m_delegate.GotUpgrades(handler.GetHits<IdleFishingUpgrade>().ToArray(), true));
    }
}
