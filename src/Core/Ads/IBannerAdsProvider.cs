using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Ads
{
    public interface IBannerAdsProvider
    {
        void LoadBanner();
        void DestroyBanner();
    }
}
