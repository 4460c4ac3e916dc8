using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the start's own wiring (Game, MainScene) on a server stand-in of its
/// own and a fresh save folder; Restart boots it again on the same server and folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_folder = Path.Combine(Path.GetTempPath(), "idle-fishing-test-" + Guid.NewGuid().ToString("N"));
    /// <summary>The server stand-in's URL; null lets the game start its own, which keeps its state in the save folder.</summary>
    protected string m_server = GameServer.GameServerHost.Start();
    protected Game m_game;

    protected GameTest()
    {
        // A new device: the store holds no purchases of an earlier test.
        UnityEngine.Purchasing.AppStore.Reset();
    }

    protected Game Start(bool tutorialDone = false)
    {
        m_game?.Dispose();
        ResetStatics();
        Host.Seed(1);
        m_game = new Game(m_folder, m_server);
        if (tutorialDone && !FTUE.IsFinished())
        {
            Core.Utils.SaveDataManager.SetBool("ftue_completed", true);
            return Start();
        }
        Assert.Empty(Host.Exceptions);
        return m_game;
    }

    /// <summary>
    /// A restarted app in the same test process: the game's statics that outlive a scene start over (the floating money
    /// labels' pool held the last scene's objects; the boosts' multipliers start at 1).
    /// </summary>
    private static void ResetStatics()
    {
        const System.Reflection.BindingFlags STATIC = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(MoneyEarned).GetField("s_prefabPool", STATIC).SetValue(null, null);
        typeof(DoubleSpeed).GetField("s_speed", STATIC).SetValue(null, 1f);
        typeof(DoubleSpeed).GetField("s_limitedOfferSpeed", STATIC).SetValue(null, 1f);
        typeof(DoubleValue).GetField("s_value", STATIC).SetValue(null, 1UL);
    }

    protected Game Restart()
    {
        return Start();
    }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        m_game?.Dispose();
        GameServer.GameServerHost.Stop();
        Directory.Delete(m_folder, true);
    }
}
