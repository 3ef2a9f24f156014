/*
 * Builds and shows a single AdMob smart banner when banner ads are allowed, picking either the
 * normal or the backup unit id. AdsManager calls RequestBanner at start.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace ServiceManager
{
    public class BAdMobWrapper : Singleton<BAdMobWrapper>
    {
        public string iosAdUnitId;
        public string androidAdUnitId;
        public string iosBackupAdUnitId;
        public string androidBackupAdUnitId;
        public int adPosition = (int)AdPosition.Top;

        BannerView bannerView;

        public BAdMobWrapper()
        {
        }

        public void RequestBanner()
        {
            if (!AdsUtil.IsShowBAds())
                return;

            var useBackup = (bool)BAdsSettings.IsAdMobBackupMode.Value;
            // The banner is built once, and later calls do nothing while bannerView is set.
            if (bannerView == null)
            {
                Debug.Log("RequestBanner");
                var _adUnitId = androidAdUnitId;
                // In backup mode a non-empty remote id from BAdsSettings takes precedence over the
                // inspector backup id.
                if (useBackup)
                {
                    if (BAdsSettings.AndroidBackupBAdUnitId.Value.ToString().Equals(string.Empty))
                    {
                        _adUnitId = androidBackupAdUnitId;
                    }
                    else
                    {
                        _adUnitId = BAdsSettings.AndroidBackupBAdUnitId.Value.ToString();
                    }
                }
                Debug.Log("Banner-adUnitId:" + _adUnitId);
                try
                {
                    bannerView = new BannerView(_adUnitId, AdSize.SmartBanner, (AdPosition)adPosition);
                    AdRequest request = new AdRequest.Builder().Build();
                    bannerView.LoadAd(request);
                    bannerView.Show();
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                }
            }
        }
    }
}
