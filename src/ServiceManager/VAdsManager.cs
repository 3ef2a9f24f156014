using System;

namespace ServiceManager
{
    /// <summary>
    /// Video ads, on the first enabled network with an ad ready: Unity Ads, then AdColony.
    /// </summary>
    public class VAdsManager : Singleton<VAdsManager>
    {
        /// <summary>
        /// The network that would show now, or null (always null while ads or videos are off).
        /// </summary>
        string ReadyNetwork()
        {
            if (!AdsUtil.AdsEnable() || !AdsUtil.IsShowVAds())
                return null;
            if ((bool)VAdsSettings.IsUnityAdsEnable.Value && VUnityAdsWrapper.Instance != null && VUnityAdsWrapper.Instance.CanShow())
                return "UnityAds";
            if ((bool)VAdsSettings.IsAdColonyEnable.Value && VAdColonyWrapper.Instance != null && VAdColonyWrapper.Instance.CanShow())
                return "AdColony";
            return null;
        }

        public bool CanShow()
        {
            return ReadyNetwork() != null;
        }

        public bool Show()
        {
            return Show(null, false);
        }

        /// <summary>
        /// The callback gets the network's name, finished and whether the video rewards.
        /// </summary>
        bool Show(Action<string, bool, bool> onFinished, bool isReward)
        {
            var network = ReadyNetwork();
            if (network == null)
                return false;
            if (network == "UnityAds")
                VUnityAdsWrapper.Instance.Show(isReward);
            else
                VAdColonyWrapper.Instance.Show(isReward);
            AdsUtil.anyAdsLastShowTime = AdsUtil.GetCurrentSecondTime();
            if (onFinished != null)
                onFinished(network, true, isReward);
            return true;
        }

        public bool ShowWithPlayCount()
        {
            return ShowWithPlayCount(null, false, (int)VAdsSettings.VAdsPlayCountToShow.Value);
        }

        /// <summary>
        /// Shows only once the play counter has reached count; the counter goes back to 0 when a
        /// video showed, and is kept otherwise.
        /// </summary>
        public bool ShowWithPlayCount(Action<string, bool, bool> onFinished, bool isReward, int count)
        {
            if ((int)VAdsData.PlayCount.Value < count || !Show(onFinished, isReward))
                return false;
            VAdsData.PlayCount.Value = 0;
            return true;
        }
    }
}
