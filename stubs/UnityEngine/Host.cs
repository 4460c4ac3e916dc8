// Stand-in for UnityEngine (the Unity engine): the host's side of the engine, i.e. settings and the frame loop that Unity would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the scripts: the frame loop, the app's pause messages
    /// and the settings that stand for the device (data folder, network, screen).
    /// </summary>
    public static class Host
    {
        #region Public Members

        /// <summary>Application.persistentDataPath: env UNITY_PERSISTENT_DATA_PATH, else a folder under the temp dir.</summary>
        public static string PersistentDataPath { get; set; } = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Path.GetTempPath(), "IdleFishing");

        /// <summary>Application.internetReachability.</summary>
        public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>WWW: a URL that starts with a key is sent to the value plus the rest of the URL.</summary>
        public static Dictionary<string, string> UrlRedirects { get; } = new Dictionary<string, string>();

        /// <summary>The animation clips' lengths in seconds by state name, as the host's art has them; others last 1 second.</summary>
        public static Dictionary<string, float> ClipLengths { get; } = new Dictionary<string, float>();

        /// <summary>The animation events of the art's clips by state name: the method the clip calls on its animator's object when it plays.</summary>
        public static Dictionary<string, string> ClipEvents { get; } = new Dictionary<string, string>();

        /// <summary>The scenes that SceneManager.LoadScene can load: each name's builder, as the host's scene files would hold them.</summary>
        public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

        public static int ScreenWidth { get; set; } = 1080;

        public static int ScreenHeight { get; set; } = 1920;

        /// <summary>Exceptions thrown by scripts' messages and coroutines: logged and recorded, the frame goes on (as Unity).</summary>
        public static IReadOnlyList<Exception> Exceptions { get { return s_exceptions; } }

        public static IEnumerable<GameObject> AllGameObjects { get { return s_objects.ToArray(); } }

        /// <summary>
        /// One frame: web requests started earlier are let finish, time advances, Start runs on
        /// behaviours not yet started, then Update, coroutines, 2D bodies, due Destroys and the scene
        /// that LoadScene asked for. A paused app gets none.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            if (s_paused)
            {
                return;
            }
            WaitForRequests();
            Time.Step(deltaTime);
            MonoBehaviour[] behaviours = s_behaviours.ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_started && behaviour.m_onEnabled && !behaviour.m_destroyed)
                {
                    behaviour.m_started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_started && behaviour.m_onEnabled && !behaviour.m_destroyed)
                {
                    behaviour.Send("Update");
                }
            }
            Coroutine.StepAll();
            Rigidbody2D.StepAll(Time.deltaTime);
            ProcessDestroys();
            Action scene = s_pendingScene;
            s_pendingScene = null;
            scene?.Invoke();
        }

        /// <summary>Runs frames of deltaTime until that many seconds have passed; while paused, that much real time passes instead.</summary>
        public static void Advance(float seconds, float deltaTime = 1f / 30f)
        {
            if (s_paused)
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                return;
            }
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                RunFrame(deltaTime);
            }
        }

        /// <summary>OnApplicationPause(paused) to every awake behaviour on an active GameObject.</summary>
        public static void SendApplicationPause(bool paused)
        {
            s_paused = paused;
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (behaviour.m_awake && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Destroys every object (with OnDisable/OnDestroy), clears Resources and the recorded exceptions, time back to 0, not paused.</summary>
        public static void Reset()
        {
            WaitForRequests();
            // A script's OnDestroy may make new objects (a singleton's Instance), so this repeats.
            for (int pass = 0; pass < 5 && s_objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_objects.ToArray())
                {
                    if (go.transform.m_parent == null)
                    {
                        Object.DestroyNow(go);
                    }
                }
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroys.Clear();
            Coroutine.s_running.Clear();
            Rigidbody2D.s_bodies.Clear();
            Resources.s_assets.Clear();
            s_exceptions.Clear();
            s_pendingScene = null;
            s_paused = false;
            Time.Reset();
        }

        /// <summary>Reseeds UnityEngine.Random.</summary>
        public static void Seed(int seed)
        {
            Random.s_random = new System.Random(seed);
        }

        #endregion

        #region Internal Members

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object, double)> s_pendingDestroys = new List<(Object, double)>();
        internal static readonly List<Exception> s_exceptions = new List<Exception>();
        internal static Action s_pendingScene;
        internal static readonly List<Task> s_requests = new List<Task>();

        internal static string Redirect(string url)
        {
            foreach (KeyValuePair<string, string> redirect in UrlRedirects.OrderByDescending(r => r.Key.Length))
            {
                if (url.StartsWith(redirect.Key, StringComparison.Ordinal))
                {
                    return redirect.Value + url.Substring(redirect.Key.Length);
                }
            }
            return url;
        }

        #endregion

        #region Private Members

        private static readonly TimeSpan REQUEST_WAIT = TimeSpan.FromSeconds(30);

        /// <summary>Set by SendApplicationPause: the app is in the background.</summary>
        private static bool s_paused;

        /// <summary>A request started in one frame is answered by the next, so game time never races the network.</summary>
        private static void WaitForRequests()
        {
            lock (s_requests)
            {
                Task.WaitAll(s_requests.ToArray(), REQUEST_WAIT);
                s_requests.RemoveAll(t => t.IsCompleted);
            }
        }

        private static void ProcessDestroys()
        {
            while (true)
            {
                int index = s_pendingDestroys.FindIndex(d => d.Item2 <= Time.s_time + 1e-6);
                if (index < 0)
                {
                    return;
                }
                Object obj = s_pendingDestroys[index].Item1;
                s_pendingDestroys.RemoveAt(index);
                Object.DestroyNow(obj);
            }
        }

        #endregion
    }
}
