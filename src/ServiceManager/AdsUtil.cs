/*
 * Static helpers for the ad services. They merge remote ad settings into DataField objects by key,
 * give Unix-second timestamps for spacing ads, and choose which full-screen ad manager ShowAds
 * tries first. Every ad type is gated behind an IP ignore list and an enable flag, so the IsShow*
 * checks read only defaults until StoreAdSettings has applied fetched values. Show times are kept
 * in ExtendedPlayerPrefs.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ServiceManager
{
    public class AdsUtil
    {
        /// <summary>
        /// Merges video and interstitial data fields into one table; Hashtable.Add throws on a key
        /// found in both sets, so keys must be unique across them.
        /// </summary>
        public static Hashtable GetAdsData()
        {
            var data = new Hashtable();
            foreach (var item in VAdsData.DataFileds)
            {
                data.Add(item.Key, item.Value);
            }
            foreach (var item in IAdsData.DataFileds)
            {
                data.Add(item.Key, item.Value);
            }
            return data;
        }

        public static Hashtable GetAdsSettings()
        {
            var data = new Hashtable();
            foreach (var item in VAdsSettings.SettingsField)
            {
                data.Add(item.Key, item.Value);
            }
            foreach (var item in IAdsSettings.SettingsField)
            {
                data.Add(item.Key, item.Value);
            }
            return data;
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC, truncated to int; 90.7 seconds in gives 90.
        /// </summary>
        public static int GetCurrentSecondTime()
        {
            return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Copies each incoming value into the DataField with the same key, so a partial table
        /// changes only the keys it carries and unknown keys are ignored.
        /// </summary>
        public static void StoreAdSettings(Hashtable data)
        {
            var dataFiled = new List<DataField>();

            dataFiled.AddRange(VAdsSettings.SettingsField);
            dataFiled.AddRange(VAdsSettings.AdsTypeField);
            dataFiled.AddRange(IAdsSettings.SettingsField);
            dataFiled.AddRange(IAdsSettings.IAdsTypeField);

            dataFiled.AddRange(BAdsSettings.SettingsField);

            if (data == null || data.Count == 0)
                return;
            // An exception ends the loop and is only logged, so fields handled before it keep
            // their new values.
            try
            {
                for (int i = 0; i < dataFiled.Count(); i++)
                {
                    var _data = dataFiled[i];
                    if (data.ContainsKey(_data.Key))
                    {
                        _data.Value = data[_data.Key];
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("StoreAdSettings-err:" + e.Message);
            }
        }

        public static void ShowAds()
        {
            var adsLastShowTime = "key_last_show_iv_ads_time";

            var lastShowTime = ExtendedPlayerPrefs.GetInt(adsLastShowTime);
            var currentSecondTime = GetCurrentSecondTime();
            var delayTime = currentSecondTime - lastShowTime;
            var isShowed = false;
            // An ad is tried only when more than 10 seconds have passed since the last one shown;
            // the time is saved only on success, so a failed try can repeat at once.
            if (delayTime > 10)
            {
                // The int Random.Range excludes its upper bound, giving 10..999. An odd value such
                // as 437 tries interstitial then video; an even one such as 438 tries video then
                // interstitial. Each manager is tried at most once.
                var autoSelect = UnityEngine.Random.Range(10, 1000);
                var isIAds = autoSelect % 2 == 1;
                if (isIAds && IAdsManager.Instance != null)
                {
                    isShowed = IAdsManager.Instance.ShowWithPlayCount();
                }
                if (!isShowed && VAdsManager.Instance != null)
                {
                    isShowed = VAdsManager.Instance.ShowWithPlayCount();
                }
                if (!isIAds && !isShowed && IAdsManager.Instance != null)
                {
                    isShowed = IAdsManager.Instance.ShowWithPlayCount();
                }
                if (isShowed)
                {
                    ExtendedPlayerPrefs.SetInt(adsLastShowTime, currentSecondTime);
                }
            }
            Debug.Log("ShowAds-isShowed:" + isShowed);
        }
        #region Logic for Hacker Ads

        /// <summary>
        /// Last time any ad showed, read from and written to ExtendedPlayerPrefs on every access
        /// rather than cached.
        /// </summary>
        public static int anyAdsLastShowTime
        {
            get
            {
                var adsLastShowTime = "key_any_show_ads_last_time";
                return ExtendedPlayerPrefs.GetInt(adsLastShowTime);
            }
            set
            {
                var adsLastShowTime = "key_any_show_ads_last_time";
                Debug.Log("set anyAdsLastShowTime:" + value);
                ExtendedPlayerPrefs.SetInt(adsLastShowTime, value);
            }
        }
        #endregion


        public static bool IsAdModBackupMode()
        {
            return (bool)BAdsSettings.IsAdMobBackupMode.Value;
        }

        public static bool IsIgnoreThisIP()
        {
            var mIgnoreIPs = BaseSettings.ListIgnoreIPs.Value.ToString();
            var ipArr = mIgnoreIPs.Split(',');
            foreach (var item in ipArr)
            {
                Debug.Log(item);
            }
            // Split always returns at least one entry, so this check always passes.
            if (ipArr.Length > 0)
            {
                // Only the first entry is compared with "all", ignoring case: "ALL,x" ignores
                // every device, but "x,all" does not.
                if (ipArr[0].ToLower().Equals("all")) // the first to lower is equalse all
                {
                    return true;
                }
                else
                {
                    var localIP = BaseUserData.LocalIP.Value.ToString();
                    Debug.Log("localIP:" + localIP);
                    // With no local IP nothing is ignored; otherwise the IP must equal an entry
                    // exactly, spaces included.
                    if (!localIP.Equals(string.Empty))
                    {
                        return ipArr.Contains(localIP);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The IP ignore list overrides the enable flags, so an ignored device gets false from
        /// every IsShow* method and from AdsEnable.
        /// </summary>
        public static bool IsShowBAds()
        {
            if (IsIgnoreThisIP())
            {
                return false;
            }
            return (bool)BAdsSettings.IsBAdsEnable.Value;
        }

        public static bool IsShowIAds()
        {
            if (IsIgnoreThisIP())
            {
                return false;
            }
            return (bool)IAdsSettings.IsIAdsEnable.Value;
        }

        public static bool IsShowVAds()
        {
            if (IsIgnoreThisIP())
            {
                return false;
            }
            return (bool)VAdsSettings.IsVAdsEnable.Value;
        }

        public static bool AdsEnable()
        {
            if (IsIgnoreThisIP())
            {
                return false;
            }
            else
            {
                return (bool)BaseSettings.EnableAds.Value;
            }

        }
    }
}
