// Stand-ins for the three ad SDKs (ad services: no account, no network). Each prints what it does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        /// <summary>This stand-in always has an ad.</summary>
        public static bool IsReady() => true;

        public static void Show() => Console.WriteLine("Unity Ads: showing an ad");
    }
}

namespace AdColony {
    public class InterstitialAd {
        public string ZoneId;
    }

    public static class Ads {
        static readonly HashSet<string> zones = new HashSet<string>();

        public static event Action<InterstitialAd> OnRequestInterstitial;

        public static void Configure(string appId, object appOptions, string[] zoneIds) {
            zones.UnionWith(zoneIds);
            Console.WriteLine("AdColony: configured " + appId + " with zones " + string.Join(", ", zoneIds));
        }

        /// <summary>Answers with a new ad for a configured zone, with none for another.</summary>
        public static void RequestInterstitialAd(string zoneId, object adOptions) {
            if (zones.Contains(zoneId)) {
                OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
            }
            else {
                Console.WriteLine("AdColony: no ad for zone " + zoneId);
            }
        }

        public static void ShowAd(InterstitialAd ad) => Console.WriteLine("AdColony: showing an ad of zone " + ad.ZoneId);
    }
}

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public bool ChildDirected { get; private set; }

        public class Builder {
            readonly AdRequest request = new AdRequest();

            public Builder TagForChildDirectedTreatment(bool childDirected) {
                request.ChildDirected = childDirected;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    /// <summary>Shows once: after Show it is not loaded until loaded again.</summary>
    public class InterstitialAd {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            // This stub loads at once, while the Google Mobile Ads SDK loads over the network and
            // IsLoaded stays false until loading finishes.
            loaded = true;
            Console.WriteLine("AdMob: loaded " + adUnitId + (request.ChildDirected ? " (child-directed)" : ""));
        }

        public bool IsLoaded() => loaded;

        public void Show() {
            if (loaded) {
                loaded = false;
                Console.WriteLine("AdMob: showing " + adUnitId);
            }
        }

        public void Destroy() {
            loaded = false;
            Console.WriteLine("AdMob: destroyed " + adUnitId);
        }
    }

    public class CustomNativeEventArgs : EventArgs {
    }

    public class AdFailedToLoadEventArgs : EventArgs {
    }
}
