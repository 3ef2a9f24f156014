using System;

namespace ServiceManager
{
    /// <summary>
    /// Interstitials, on the first enabled network with an ad ready: Chartboost, then AdMob.
    /// </summary>
    public class IAdsManager : Singleton<IAdsManager>
    {
        /// <summary>
        /// The network that would show now, or null (always null while ads or interstitials are off).
        /// </summary>
        string ReadyNetwork()
        {
            if (!AdsUtil.AdsEnable() || !AdsUtil.IsShowIAds())
                return null;
            if ((bool)IAdsSettings.IsChartboostEnable.Value && IChartBoostWarapper.Instance != null && IChartBoostWarapper.Instance.CanShow())
                return "Chartboost";
            if ((bool)IAdsSettings.IsAdMobEnable.Value && IAdmobWrapper.Instance != null && IAdmobWrapper.Instance.CanShow())
                return "AdMob";
            return null;
        }

        public bool CanShow()
        {
            return ReadyNetwork() != null;
        }

        public bool Show(Action<string> onFinished)
        {
            var network = ReadyNetwork();
            if (network == null)
                return false;
            if (network == "Chartboost")
                IChartBoostWarapper.Instance.Show();
            else
                IAdmobWrapper.Instance.Show();
            AdsUtil.anyAdsLastShowTime = AdsUtil.GetCurrentSecondTime();
            if (onFinished != null)
                onFinished(network);
            return true;
        }

        public void ShowOnStart()
        {
            Show(null);
        }

        public bool ShowWithPlayCount()
        {
            return ShowWithPlayCount(null, (int)IAdsSettings.IAdsPlayCountToShow.Value);
        }

        /// <summary>
        /// Shows only once the play counter has reached count; the counter goes back to 0 when an
        /// ad showed, and is kept otherwise.
        /// </summary>
        public bool ShowWithPlayCount(Action<string> onFinished, int count)
        {
            if ((int)IAdsData.PlayCount.Value < count || !Show(onFinished))
                return false;
            IAdsData.PlayCount.Value = 0;
            return true;
        }
    }
}
