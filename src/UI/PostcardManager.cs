/*
 * Fetches postcard entries from a server and keeps one request per asset bundle URL. At most one
 * postcard is shown per call, for the requested location and time window. Init starts the fetch;
 * GetPostcardsSuccess turns each entry into a request and then restores the saved shown flags.
 * TryToShowMessage downloads every eligible bundle but instantiates only the first under the given
 * parent. Download callbacks clear the pending flag; a displayed postcard is marked shown and all
 * flags are saved. Closing a postcard deletes its downloaded bundle.
 */
namespace UI
{
  using System.Collections;
  using System.Collections.Generic;

  using UnityEngine;

  using Core.Utils;
  using Core.AssetDownload;

  /// <summary>
  /// Coordinates the fetching (if necessary) of promotional postcards that should be shown to users at certain
  /// locations within the game.
  /// </summary>
  public class PostcardManager : MonoSingleton<PostcardManager>, PostcardServer.IDelegate
  {
    //internal class

    private class PostcardRequest
    {
      //properties

      private string m_assetBundleURL;
      public string assetBundleURL { get { return m_assetBundleURL; } }

      private long m_showTime;
      public long showTime { get { return m_showTime; } }

      private long m_expiryTime;
      public long expiryTime { get { return m_expiryTime; } }

      private bool m_alreadyShown;
      /// <summary>
      /// LoadState restores this and SaveState writes it, so a postcard shown once stays skipped
      /// after a reload.
      /// </summary>
      public bool alreadyShown { get { return m_alreadyShown; } set { m_alreadyShown = value; } }

      private Location m_location;
      public Location location { get { return m_location; } }

      private Transform m_requestedParent;
      /// <summary>
      /// Only the first eligible request in a TryToShowMessage pass gets this;
      /// LoadAssetSuccessDisplay uses it as the parent of the instantiated postcard.
      /// </summary>
      public Transform requestedParent { get { return m_requestedParent; } set { m_requestedParent = value; } }

      private bool m_fetchPending;
      /// <summary>
      /// True from the start of a download until its callback, so repeated TryToShowMessage calls
      /// don't fetch the same bundle twice.
      /// </summary>
      public bool fetchPending { get { return m_fetchPending; } set { m_fetchPending = value; } }

      //constructor

      public PostcardRequest(string url, long showTime, long expiryTime, Location location)
      {
        this.m_assetBundleURL = url;
        this.m_showTime = showTime;
        this.m_expiryTime = expiryTime;
        this.m_location = location;
        this.alreadyShown = false;
        this.fetchPending = false;
      }
    }

    //enums

    public enum Location{ NONE, BOOT, RESET, AFTER_PLAY, BEFORE_PLAY, ANY}

    //constants

    const string POSTCARD_ASSET_NAME  = "Main";
    const string POSTCARD_ASSET_TYPE  = "DEFAULT";
    const float FETCH_TIMEOUT         = 0.5f;//half a second
    const string S3_URL               = "https://s3-eu-west-1.amazonaws.com/ellavio-dev/";

    //properties

    private List<PostcardRequest> m_requestList = new List<PostcardRequest>();

    //initialisation & post init functions

    public PostcardManager()
    {
    }

    /// <summary>
    /// Until GetPostcardsSuccess runs, the request list is empty and TryToShowMessage does nothing.
    /// </summary>
    protected override void Init()
    {
      FetchPostcardsData();
    }

    //Utils

    private PostcardRequest GetRequestByURL(string url)
    {
      for (int i = 0; i < m_requestList.Count; i++)
      {
        PostcardRequest request = m_requestList[i];
        // Returns the first match; AddPostcardRequest keeps URLs unique, so there is at most one.
        if (string.Compare(request.assetBundleURL, url) == 0)
        {
          return request;
        }
      }

      return null;
    }

    //functionality

    public void TryToShowMessage(Location location, Transform parent)
    {
      // Counts eligible requests in this pass; only the one found at count 0 is displayed.
      int fetchedCount = 0;

      //cycle through all requests
      for (int i = 0; i < m_requestList.Count; i++)
      {
        PostcardRequest request = m_requestList[i];

        //if it has been shown already
        if (request.alreadyShown == true)
        {
          continue;
        }

        //if we are currently fetching this.
        if (request.fetchPending == true)
        {
          continue;
        }

        //is it the right location
        if(request.location != Location.ANY && request.location != location)
        {
          continue;
        }

        //is the date correct.
        long now = Core.Utils.Date.GetEpochTimeMills();
        // The window is exclusive at both ends: with showTime 1000 and expiryTime 2000, now = 1000
        // or 2000 is skipped and 1500 is eligible.
        if(now <= request.showTime || now >= request.expiryTime)
        {
          continue;
        }

        // Set for every eligible request, displayed or not, and cleared by whichever callback the
        // download ends with.
        request.fetchPending = true;

        //we only want 1 shown so only display the asset for the first found
        if(fetchedCount == 0)
        {
          request.requestedParent = parent;
          MonoSingleton<AssetDownloadManager>.Instance.FetchAsset( request.assetBundleURL, 
                                                                   POSTCARD_ASSET_TYPE, 
                                                                   FETCH_TIMEOUT,
                                                                   POSTCARD_ASSET_NAME, 
                                                                   LoadAssetSuccessDisplay, 
                                                                   LoadFailure,
                                                                   1);
        }
        else
        {
          // Later eligible bundles are still downloaded but not shown. Their alreadyShown stays
          // false, so a later call can display them.
          MonoSingleton<AssetDownloadManager>.Instance.FetchAsset( request.assetBundleURL, 
                                                                   POSTCARD_ASSET_TYPE, 
                                                                   FETCH_TIMEOUT,
                                                                   POSTCARD_ASSET_NAME, 
                                                                   LoadAssetSuccessDoNothing, 
                                                                   LoadFailure,
                                                                   1);
        }
        fetchedCount++;
      }
    }

    //private functions
    //  SUCCESS & FAIL for assetloading

    private void LoadAssetSuccessDisplay(string url, UnityEngine.Object ob)
    {
      GameObject offerObject = (GameObject)ob;

      // Cleared before the null check so a null asset doesn't leave the request stuck as pending.
      ClearRequestPending(url);

      if (offerObject == null)
      {
        return;
      }

      PostcardRequest request = GetRequestByURL(url);
      if (request != null)
      {
        ShowPostcard(url, offerObject, request.requestedParent);

        // Marked and saved only after the postcard is instantiated, so a failed download can be
        // retried on a later call.
        request.alreadyShown = true;
        SaveState();
      }
    }

    private void LoadAssetSuccessDoNothing(string url, UnityEngine.Object ob)
    {
      ClearRequestPending(url);
    }

    private void LoadFailure(string url)
    {
      ClearRequestPending(url);
    }

    private void ClearRequestPending(string url)
    {
      PostcardRequest request = GetRequestByURL(url);
      if (request != null)
      {
        request.fetchPending = false;
      }
    }

    private void ShowPostcard(string url, GameObject postcardObject, Transform parent)
    {
      GameObject offerGO = Instantiate(postcardObject, parent);
      Postcard postcard = offerGO.GetComponent<Postcard>();
      postcard.Init(url, PostcardClosed);
    }

    private void PostcardClosed(string url, string buttonID)
    {
      // The request stays marked shown, so the deleted bundle is not fetched again by
      // TryToShowMessage.
      MonoSingleton<AssetDownloadManager>.Instance.DeleteAssetBundle( url, 1);
    }

    private void SaveState()
    {
      Hashtable data = new Hashtable();

      for (int i = 0; i < m_requestList.Count; i++)
      {
        // Every request is saved, shown or not. Keys can't repeat because AddPostcardRequest
        // rejects duplicate URLs, so Add never meets an existing key.
        data.Add(m_requestList[i].assetBundleURL, m_requestList[i].alreadyShown);
      }

      string jsonData = JSON.JsonEncode(data);
      SaveDataManager.SetString("already_seen", jsonData);
    }

    private void LoadState()
    {
      // A null result means nothing was saved, and all requests keep alreadyShown false.
      string jsonData = SaveDataManager.GetString("already_seen", null);

      if(jsonData != null)
      {
        Hashtable loadedData = JSON.JsonDecode(jsonData) as Hashtable;

        if (loadedData == null)
        {
          return;
        }

        foreach(DictionaryEntry entry in loadedData)
        {
          // Saved URLs with no matching request are ignored, which is why this must run after the
          // requests are added.
          PostcardRequest request = GetRequestByURL((string)entry.Key);
          if (request != null)
          {
            request.alreadyShown = (bool)entry.Value;
          }
        }
      }
    }

    //public api functions

    public void FetchPostcardsData()
    {
      PostcardServer server = new PostcardServer(this);
      server.GetPostcards();
    }

    private void AddPostcardRequest(LanneVik.PostcardData data)
    {
      //does this URL exist already
      string url = FullPath(data.unityAssetBundleURL);
      for (int j = 0; j < m_requestList.Count; j++)
      {
        if (string.Compare(m_requestList[j].assetBundleURL, url) == 0 )
          return;//already exists
      }

      Location loc;
      if (string.Compare(data.location, Location.BEFORE_PLAY.ToString()) == 0)
      {
        loc = Location.BEFORE_PLAY;
      }
      else if (string.Compare(data.location, Location.AFTER_PLAY.ToString()) == 0)
      {
        loc = Location.AFTER_PLAY;
      }
      else if(string.Compare(data.location, Location.BOOT.ToString()) == 0)
      {
        loc = Location.BOOT;
      }
      else if(string.Compare(data.location, Location.RESET.ToString()) == 0)
      {
        loc = Location.RESET;
      }
      else
      {
        // Matching is exact and case-sensitive against the enum names. Anything else, such as
        // "after_play", "NONE" or null, becomes ANY and matches every location.
        loc = Location.ANY;
      }
      long start = data.periodStart;
      long end = data.periodEnd;
      // Start and end become the show and expiry times, compared in TryToShowMessage against the
      // current epoch time in milliseconds.
      PostcardRequest request = new PostcardRequest(url, start, end, loc);
      m_requestList.Add(request);
    }

    private string FullPath(string fileName)
    {
      return S3_URL + fileName;
    }

    //CALLBACKS

    public void GetPostcardsSuccess(Evrario.ResponseObjectHandler objHandler)
    {
      // The server's order sets the list order, which decides which eligible postcard is displayed
      // first.
      string[] order = objHandler.GetOrder();
      for (int i = 0 ; i < order.Length; i++)
      {
        LanneVik.PostcardData data = objHandler.GetHit<LanneVik.PostcardData>(order[i]);
        AddPostcardRequest(data);
      }

      LoadState();
    }

    /// <summary>
    /// On failure nothing is added, so the request list keeps whatever earlier fetches put there.
    /// </summary>
    public void GetPostcardsFail(Hashtable error)
    {

    }
  }
}
