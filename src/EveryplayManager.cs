/*
 * Singleton that reports replay-moment clicks and shares to the analytics Dispatcher, tagging each
 * event with the method string and, for shares, the video id.
 */
using Core.Analytics;
using Core.Utils;
using UnityEngine;

public class EveryplayManager : MonoSingleton<EveryplayManager>
{
    #region Overrides

    protected override void Init()
    {
    }

    #endregion

    public bool StartRecording()
    {
        return false;
    }

    public bool StopRecording()
    {
        return false;
    }

    public void ShowRecording()
    {
    }

    #region Analytics

    public void SendReplayPressedAnalyticEvent(string method)
    {
        Dispatcher.SendEvent("replay_moment_clicked", "method", method);
    }

    /// <summary>
    /// Passes the fields as separate Param objects, so a string and an int can travel together in
    /// one event.
    /// </summary>
    public void SendUploadAnalyticEvent(string method, int videoID)
    {
        Dispatcher.SendEvent("replay_moment_shared",
            new Dispatcher.Param {name = "method", value = method},
            new Dispatcher.Param {name = "video_id", value = videoID});
    }

    #endregion
}
