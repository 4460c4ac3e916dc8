namespace Core.Ads
{
    /// <summary>
    /// The ad network's banner.
    /// </summary>
    public interface IBannerAdsProvider
    {
        void LoadBanner();
        void DestroyBanner();
    }
}
