// The start: does the host's part and no more. It starts the game's server stand-in (unless a
// server URL is given), keeps saved data in a folder, builds the boot scene, registers the main
// one, runs frames and reads typed commands that stand for the user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed class Game : IDisposable
{
    /// <summary>PostcardManager's fixed outside address, pointed at the server stand-in.</summary>
    private const string POSTCARD_BUNDLES_URL = "https://s3-eu-west-1.amazonaws.com/ellavio-dev/";

    /// <summary>Where the server stand-in keeps what it was told, in the data folder.</summary>
    private const string SERVER_STATE_FILE = "server-state.json";

    private readonly bool m_ownServer;

    public string ServerUrl { get; }

    /// <summary>
    /// Starts the game: saved data lives in dataFolder, the server is serverUrl or, when null, the
    /// stand-in on a free loopback port, which keeps what it was told in the data folder.
    /// </summary>
    public Game(string dataFolder, string serverUrl = null)
    {
        Host.Reset();
        Host.PersistentDataPath = dataFolder;
        Directory.CreateDirectory(dataFolder);
        m_ownServer = serverUrl == null;
        ServerUrl = serverUrl ?? GameServer.GameServerHost.Start(stateFile: Path.Combine(dataFolder, SERVER_STATE_FILE));
        Evrario.Server.BaseUrl = ServerUrl;
        Host.UrlRedirects[POSTCARD_BUNDLES_URL] = ServerUrl;
        // The art's clip lengths where the scripts time things by them: a flying offer's
        // crossing and the trawler's run.
        Host.ClipLengths["Cross"] = 12f;
        Host.ClipLengths["Trawl"] = 12f;
        // The boot scene holds the game's loading step, which loads the main scene.
        Host.Scenes[Loading.MAIN_SCENE] = MainScene.Build;
        Loading loading = SceneBuilder.Make<Loading>("Boot");
        for (float waited = 0f; loading != null; waited += 0.1f)
        {
            if (waited > 30f)
            {
                throw new InvalidOperationException("Loading did not end; no game settings from " + ServerUrl + "?");
            }
            Host.RunFrame(0.1f);
        }
        Host.RunFrame();
    }

    /// <summary>Lets seconds of game time pass, a frame at a time.</summary>
    public void Wait(float seconds)
    {
        Host.Advance(seconds);
    }

    /// <summary>An active object by name, or null; "NAME#N" is the N-th (from 1) of the active objects so named, e.g. "BoostActivate#4".</summary>
    public GameObject Find(string name)
    {
        int nth;
        int mark = name.LastIndexOf('#');
        if (mark < 0 || !int.TryParse(name.Substring(mark + 1), out nth))
        {
            nth = 1;
        }
        else
        {
            name = name.Substring(0, mark);
        }
        return Host.AllGameObjects.Where(go => go.name == name && go.activeInHierarchy).Skip(nth - 1).FirstOrDefault();
    }

    /// <summary>Presses the button of the named object, as a finger would: only if it shows and is interactable.</summary>
    public bool Press(string name)
    {
        Button button = Find(name)?.GetComponent<Button>();
        if (button == null || !button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        Host.RunFrame();
        return true;
    }

    /// <summary>Taps the named object in the world (a flying offer).</summary>
    public bool Tap(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return false;
        }
        go.SendMessage("OnMouseDown");
        Host.RunFrame();
        return true;
    }

    /// <summary>Sends the app to the background (true) or brings it back (false).</summary>
    public void Background(bool paused)
    {
        Host.SendApplicationPause(paused);
        Host.RunFrame();
    }

    /// <summary>Every visible text, with its object's name.</summary>
    public IEnumerable<string> Texts()
    {
        return Host.AllGameObjects.Where(go => go.activeInHierarchy && go.GetComponent<Text>() != null)
            .Select(go => go.name + ": " + go.GetComponent<Text>().text);
    }

    /// <summary>The text of the named visible object, or null.</summary>
    public string Text(string name)
    {
        return Find(name)?.GetComponent<Text>()?.text;
    }

    /// <summary>The app goes to the background and is closed.</summary>
    public void Dispose()
    {
        Background(true);
        Host.Reset();
        if (m_ownServer)
        {
            GameServer.GameServerHost.Stop();
        }
    }
}

public static class Program
{
    private const string HELP = "commands: press NAME | tap NAME | wait SECONDS | background | foreground | print | quit";

    /// <summary>
    /// idle-fishing [--server URL] [--data FOLDER]; the folder defaults to ./save.
    /// </summary>
    public static int Main(string[] args)
    {
        string server = null;
        string data = Path.GetFullPath("save");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
        }

        using (Game game = new Game(data, server))
        {
            Console.WriteLine("Idle Fishing is running against " + game.ServerUrl + "; " + HELP);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                string arg = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "press": Console.WriteLine(game.Press(arg) ? "pressed " + arg : "no active button " + arg); break;
                    case "tap": Console.WriteLine(game.Tap(arg) ? "tapped " + arg : "no object " + arg); break;
                    case "wait": game.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "background": game.Background(true); break;
                    case "foreground": game.Background(false); break;
                    case "print": foreach (string text in game.Texts()) Console.WriteLine(text); break;
                    case "quit": return 0;
                    default: Console.WriteLine(HELP); break;
                }
            }
        }
        return 0;
    }
}
