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
    protected readonly string m_server = GameServer.GameServerHost.Start();
    protected Game m_game;

    protected GameTest()
    {
        // A new device: the store holds no purchases of an earlier test.
        UnityEngine.Purchasing.AppStore.Reset();
    }

    protected Game Start(bool tutorialDone = false)
    {
        m_game?.Dispose();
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
