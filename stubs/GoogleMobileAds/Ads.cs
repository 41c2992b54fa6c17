// Stands in for the Google Mobile Ads SDK (no ad network here). A load completes one second after
// LoadAd on the engine's real-time clock and never fails; Show raises the ad's events at once, and
// the ad is no longer loaded when its closed event is raised. Each request and show is written to
// standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds.Initialize " + appId);
        }
    }

    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>What both ad kinds share: loading on the real-time clock and the common events.</summary>
    public abstract class StandInAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        bool loaded;
        float loadedAt = -1;

        protected void load(string adUnitId, AdRequest request)
        {
            Debug.Log(GetType().Name + ".LoadAd " + adUnitId + string.Concat(request.Extras.Select(e => " " + e.Key + "=" + e.Value)));
            loaded = false;
            if (loadedAt < 0) EngineLoop.frameEnded += tick;
            loadedAt = Time.realtimeSinceStartup + 1;
        }

        private protected void tick()
        {
            if (Time.realtimeSinceStartup < loadedAt) return;
            EngineLoop.frameEnded -= tick;
            loadedAt = -1;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            Debug.Log(GetType().Name + ".Show");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            shown();
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void shown()
        {
        }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            load(adUnitId, request);
        }

        protected override void shown()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd : StandInAd
    {
        string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            load(adUnitId, request);
        }

        public void Destroy()
        {
            EngineLoop.frameEnded -= tick;
        }
    }
}
