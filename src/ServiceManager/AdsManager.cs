using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

namespace ServiceManager
{
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Seconds since the Unix epoch at the last pause. It stays 0 until the first pause.
        /// </summary>
        int lastOnApplicationPause = 0;

        public int onStartRequestAdTimeout = 3;

        public static bool CancelShowAdOnStart = false;

        private void Awake()
        {
            if((FindObjectsOfType(typeof(LoadService)).Length > 1))
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }

        // Use this for initialization
        void Start()
        {
            StartCoroutine("IeStartShowIAds");

            BAdMobWrapper.Instance.RequestBanner();
        }

        /// <summary>
        /// Polls every 0.5 s until onStartRequestAdTimeout seconds pass or CancelShowAdOnStart is
        /// set. With the default of 3 that is at most 6 checks. The start ad is shown at most once,
        /// then the loop ends.
        /// </summary>
        IEnumerator IeStartShowIAds()
        {
            var spentTime = 0f;
            while (spentTime < onStartRequestAdTimeout && !CancelShowAdOnStart)
            {
                var delayTime = 0.5f;
                // Time is added before the wait, so the last check falls right at the timeout
                // rather than half a second after it.
                spentTime += delayTime;
                yield return new WaitForSeconds(delayTime);
                var canShow = false;
                if(IAdsManager.Instance != null)
                {
                    canShow = IAdsManager.Instance.CanShow();
                }

                if (canShow)
                {
                    IAdsManager.Instance.ShowOnStart();
                    break;
                }
            }
            yield return null;
        }


        /// <summary>
        /// Records the time on pause. On resume after a pause it shows the start ad only if the break
        /// lasted longer than BackroundMinimumTime and an IAdsManager is there, and a value of 0 or
        /// less turns this off. Example:
        /// paused at 1000, resumed at 1130 with a minimum of 120 gives 130 &gt; 120, so the ad
        /// shows.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus) // when user out app
            {
                lastOnApplicationPause = AdsUtil.GetCurrentSecondTime();
            }
            else
            {
                var minimumTime = (int)BaseSettings.BackroundMinimumTime.Value;
                var spentTime = AdsUtil.GetCurrentSecondTime() - lastOnApplicationPause;
                if (minimumTime > 0 && lastOnApplicationPause > 0 && spentTime > minimumTime && IAdsManager.Instance != null)
                {
                    Debug.Log("OnBackround counted");
                    IAdsManager.Instance.ShowOnStart();
                }
                else
                {
                    Debug.Log("OnBackround count canceled");
                }
            }
        }
    }
}
