// Stand-in for the ad network wrappers (Unity Ads, AdColony, Chartboost and AdMob interstitials:
// ad services that can't run here): each is a component found in the scene, has an ad ready while
// Ready is set, and Show logs what it would show.
using UnityEngine;

namespace ServiceManager {
	public class AdNetwork<T> : MonoBehaviour where T : AdNetwork<T> {
		public bool Ready = true;
		public static T Instance { get { return FindObjectOfType(typeof(T)) as T; } }
		public bool CanShow() { return Ready; }
		protected void Log(string network, string ad) { Debug.Log(network + " showed " + ad); }
	}

	public class VUnityAdsWrapper : AdNetwork<VUnityAdsWrapper> {
		public void Show(bool isReward) { Log("UnityAds", isReward ? "a rewarded video" : "a video"); }
	}

	public class VAdColonyWrapper : AdNetwork<VAdColonyWrapper> {
		public void Show(bool isReward) { Log("AdColony", isReward ? "a rewarded video" : "a video"); }
	}

	public class IChartBoostWarapper : AdNetwork<IChartBoostWarapper> {
		public void Show() { Log("Chartboost", "an interstitial"); }
	}

	public class IAdmobWrapper : AdNetwork<IAdmobWrapper> {
		public void Show() { Log("AdMob", "an interstitial"); }
	}
}
