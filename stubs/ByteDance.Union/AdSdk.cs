// Stand-in for the ad network's SDK (not the SDK itself): only the members that AdManager calls.
// Every load is filled at once, a shown video plays through at once, and each load, show and
// banner call prints one "ad: ..." line with the code id. No network is used.
using System;
using System.Collections.Generic;

namespace ByteDance.Union
{
    public static class SDK
    {
        /// <summary>Off unless a test sets it: then every load answers OnError.</summary>
        public static bool NoFill;

        public static AdNative CreateAdNative() => new AdNative();
    }

    public enum AdOrientation
    {
        Vertical,
        Horizontal,
    }

    public class AdSlot
    {
        internal string codeId;

        public class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId)
            {
                slot.codeId = codeId;
                return this;
            }

            /// <summary>
            /// These setters ignore their argument and return the builder, so only the code id
            /// reaches a load; the real SDK's builder keeps each setting on the slot.
            /// </summary>
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetExpressViewAcceptedSize(float width, float height) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public Builder SetRewardName(string name) => this;
            public Builder SetRewardAmount(int amount) => this;
            public Builder SetUserID(string id) => this;
            public Builder SetMediaExtra(string extra) => this;
            public Builder SetAdCount(int count) => this;
            public AdSlot Build() => slot;
        }
    }

    public class AdNative
    {
        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            if (Load("full-screen video", slot, listener.OnError))
            {
                listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd { codeId = slot.codeId });
                listener.OnFullScreenVideoCached();
            }
        }

        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            if (Load("reward video", slot, listener.OnError))
            {
                listener.OnRewardVideoAdLoad(new RewardVideoAd { codeId = slot.codeId });
                listener.OnRewardVideoCached();
            }
        }

        public void LoadExpressBannerAd(AdSlot slot, IExpressAdListener listener)
        {
            if (Load("banner", slot, listener.OnError))
                listener.OnExpressAdLoad(new List<ExpressAd> { new ExpressAd(slot.codeId) });
        }

        static bool Load(string kind, AdSlot slot, Action<int, string> onError)
        {
            Console.WriteLine("ad: load " + kind + " " + slot.codeId + (SDK.NoFill ? ": no fill" : ""));
            if (SDK.NoFill)
                onError(20001, "no fill");
            return !SDK.NoFill;
        }
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnAdClose();
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
        void OnAdClose();
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IExpressAdInteractionListener
    {
    }

    public interface IDislikeInteractionListener
    {
    }

    /// <summary>Played through at once when shown.</summary>
    public class FullScreenVideoAd
    {
        internal string codeId;
        IFullScreenVideoAdInteractionListener listener;

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) => this.listener = listener;

        public void ShowFullScreenVideoAd()
        {
            Console.WriteLine("ad: show full-screen video " + codeId);
            listener.OnAdShow();
            listener.OnVideoComplete();
            listener.OnAdClose();
        }
    }

    /// <summary>Played through at once when shown, and the reward verified.</summary>
    public class RewardVideoAd
    {
        internal string codeId;
        IRewardAdInteractionListener listener;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;

        public void ShowRewardVideoAd()
        {
            Console.WriteLine("ad: show reward video " + codeId);
            listener.OnAdShow();
            listener.OnVideoComplete();
            listener.OnRewardVerify(true, 1, "");
            listener.OnAdClose();
        }
    }

    public class ExpressAd
    {
        /// <summary>The code id of each banner, by handle.</summary>
        internal static readonly List<string> codeIds = new List<string>();
        public int handle;

        internal ExpressAd(string codeId)
        {
            handle = codeIds.Count;
            codeIds.Add(codeId);
        }

        /// <summary>
        /// Empty here; in the real SDK this sets how often the banner slides.
        /// </summary>
        public void SetSlideIntervalTime(int milliseconds)
        {
        }
    }

    public class ExpressFullScreenVideoAd
    {
    }

    public class ExpressRewardVideoAd
    {
    }

    /// <summary>Shows and destroys banners by handle; with no screen, each call is printed.</summary>
    public class NativeAdManager
    {
        static readonly NativeAdManager instance = new NativeAdManager();

        public static NativeAdManager Instance() => instance;

        public void ShowExpressBannerAd(object activity, int handle, IExpressAdInteractionListener listener, IDislikeInteractionListener dislikeListener)
        {
            Console.WriteLine("ad: show banner " + ExpressAd.codeIds[handle]);
        }

        public void DestoryExpressAd(int handle)
        {
            Console.WriteLine("ad: destroy banner " + ExpressAd.codeIds[handle]);
        }
    }
}
