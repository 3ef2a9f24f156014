/*
 * Debug screen that keeps one persistent instance and draws a column of IMGUI buttons, one per ad
 * provider and manager. Each label shows whether that source reports an ad ready, and pressing the
 * button shows it. The two result callbacks only log what the providers pass back.
 */
using UnityEngine;

namespace ServiceManager
{
    public class TestAds : Singleton<TestAds>
    {
        bool isAdsDebug = false;
        public TestAds()
        {
        }

        public void Init()
        {
        }

        #region Unity Event
        void Awake()
        {
            // A second copy destroys itself and returns, so only the first instance is carried
            // across scene loads.
            if ((FindObjectsOfType(GetType()).Length > 1))
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
        }
        #endregion

        /// <summary>
        /// OnGUI can run several times per frame, so every CanShow is polled on each call. A label
        /// ending in Waiting still leaves its button clickable, and Show is called anyway.
        /// </summary>
        void OnGUI()
        {
            var unityCanShow = VUnityAdsWrapper.Instance.CanShow();
            // Buttons sit 10 px from the left at 250 by 100 and step 150 px down; the last one
            // jumps 200 px to y 1200.
            if (GUI.Button(new Rect(10, 100, 250, 100), unityCanShow ? "UnityAd" : "UnityAd Waiting..."))
            {
                VUnityAdsWrapper.Instance.Show(true);
            }

            var colonyCanShow = VAdColonyWrapper.Instance.CanShow();
            if (GUI.Button(new Rect(10, 250, 250, 100), colonyCanShow ? "ColonyAd" : "ColonyAd Waiting..."))
            {
                VAdColonyWrapper.Instance.Show(true);
            }

            var canShow = VAdsManager.Instance.CanShow();
            if (GUI.Button(new Rect(10, 400, 250, 100), canShow ? "VAds" : "VAds Waiting..."))
            {
                VAdsManager.Instance.Show();
            }
            // Reuses the canShow read for the plain VAds button, so both labels change together.
            if (GUI.Button(new Rect(10, 550, 250, 100), canShow ? "VAds With Click Count = 2" : "VAds With Count Waiting..."))
            {
                VAdsManager.Instance.ShowWithPlayCount(VAdsOnVideoFinished, true, 2);
            }

            // Chart boost
            var chartCanShow = IChartBoostWarapper.Instance.CanShow();
            if (GUI.Button(new Rect(10, 700, 250, 100), chartCanShow ? "iChartBoost" : "iChartBoost Waiting..."))
            {
                IChartBoostWarapper.Instance.Show();
            }

            // Admob
            var canAdmobShow = IAdmobWrapper.Instance.CanShow();
            if (GUI.Button(new Rect(10, 850, 250, 100), canAdmobShow ? "iAdMob" : "iAdMob Waiting..."))
            {
                IAdmobWrapper.Instance.Show();
            }

            // IAds
            var canIAdsShow = IAdsManager.Instance.CanShow();
            if (GUI.Button(new Rect(10, 1000, 250, 100), canIAdsShow ? "iAds" : "iAds Waiting..."))
            {
                IAdsManager.Instance.Show(IAdsOnVideoFinished);
            }
            if (GUI.Button(new Rect(10, 1200, 250, 100), canIAdsShow ? "Play iAds Click With count = 2" : "iAds Waiting..."))
            {
                IAdsManager.Instance.ShowWithPlayCount(IAdsOnVideoFinished, 2);
            }
        }

        public void IAdsOnVideoFinished(string msg)
        {
            Debug.Log("IAdsOnVideoFinished:" + msg);
        }

        public void VAdsOnVideoFinished(string type, bool finish, bool hasReward)
        {
            Debug.Log("IAdsOnVideoFinished-VAdsType:" + type + "-finish:" + finish + "-hasReward:" + hasReward);
        }
    }
}
