/*
 * Wraps the ByteDance Union ad SDK for a Unity game. One scene-level manager holds a loader object
 * for each ad placement: full-screen interstitials (IAD), rewarded videos (RAD) and one express
 * banner (BAD). Gameplay code calls its Show methods and passes callbacks. Each interstitial and
 * rewarded loader starts loading in its constructor when willShowAd is set, counts as ready only
 * after the SDK reports the video cached, and reloads after it closes. Callbacks coming from
 * loaders run as delayed coroutines on the manager, and any exception they throw is logged. Awake
 * must set the static instance before Start creates the loaders, because every loader constructor
 * reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using ByteDance.Union;

public class AdManager : MonoBehaviour {

    //instance
    public static AdManager instance;
    /// <summary>
    /// Each rewarded loader built by a Create method is appended here, and recreating a placement
    /// appends a new entry without removing the old one.
    /// </summary>
    private LinkedList<RAD> rads;
    private LinkedList<IAD> iads;
    /// <summary>
    /// Read by each loader when it is built and when it shows. When false, IAD and RAD never
    /// request ads, their Show paths fall through to callbacks after the coroutine delay, and RAD
    /// reports itself as loaded.
    /// </summary>
    public bool willShowAd;

    ///加载发送
    private ByteDance.Union.AdNative adNative;
    /// <summary>
    /// Created on first access and then shared by every loader for all load requests.
    /// </summary>
    public ByteDance.Union.AdNative AdNative
    {
        get
        {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }
            return adNative;
        }
    }




    //gameover
    string shownIADID = "";

    /// <summary>
    /// Placement code ids given to AdSlot.SetCodeId; each Create method pairs one id with a loader.
    /// </summary>
    private const string refreshAdId = "YOUR_REFRESH_AD_ID";
    private const string backRewardedAdId = "YOUR_BACK_REWARDED_AD_ID";//按键返回按钮
    private const string bombRAdId = "YOUR_BOMB_REWARDED_AD_ID";//炸弹按钮

    private const string iRetryId = "YOUR_RETRY_AD_ID";
    private const string gameOverAdId = "YOUR_GAME_OVER_AD_ID";//gameover

    private const string replayId = "YOUR_REPLAY_AD_ID";//重新开始
    private const string iPlayId = "YOUR_REPLAY_AD_ID";//播放下次开始
    private const string bannerID = "YOUR_BANNER_AD_ID";

    //Banner
    BAD bannerAD;

    //游戏失败插页
    IAD gameoverIAD;
    //重新开始圆桌
    IAD replayIAD;
    IAD retryIAD;

    //返回激励
    RAD backRAD;
    /// <summary>
    /// Its checkClick runs from the back rewarded loader each time that video finishes caching, so
    /// it must be assigned in the inspector.
    /// </summary>
    public BackSquare btnBackCtr;

    //刷新激励
    RAD rewardAD;
    public ReplaySquare btnRePlaySetCtr;
    //炸弹
    RAD bombRAD;
    public BombSquareCtr bombSquareCtr;

    //出生的激励
    IAD playIAD;

    /// <summary>
    /// Cached Android activity, filled by GetActivity on first use.
    /// </summary>
    AndroidJavaObject activity;

    /// <summary>
    /// Set here rather than in Start so the loader constructors called from Start can read
    /// instance.willShowAd and instance.AdNative.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start () {
        rads = new LinkedList<RAD>();
        iads = new LinkedList<IAD>();
        // Builds the rewarded placements first, then the interstitials; the banner is not created
        // here but on the first ShowBanner call.
        CreateADS();
    }
    void CreateADS()
    {
        CreateBackRAD();
        CreateBombRAD();
        CreateRewardAD();
        CreateGameoverIAD();
        CreatePlayIAD();
        CreateReplayIAD();
        CreateRetryIAD();
    }
	// Update is called once per frame
	void Update () {
     
    }


    private void OnApplicationPause(bool isPaused)
    {
        

    }

    //=============
    #region PlayIAD
    //banner
    public void ShowBanner()
    {
        // The first call only constructs the banner, which shows itself once the SDK returns an
        // ad; later calls show the loaded ad or start a new load.
        if (bannerAD == null)
        {
            bannerAD = new BAD(bannerID);
            return;
        }
        bannerAD.ShowBannerAd();
    }
    public void HintBanner()
    {
        // Destroys the native banner and clears its state, so the next ShowBanner loads a fresh
        // one.
        if (bannerAD != null)
        {
            bannerAD.HintBannerAD();
        }
    }
    //Gameover之后
    public void ShowGameOverAd(Action action)
    {
        // Start always creates this loader, so the null branch covers calls made before Start.
        // There the callback runs at once, with no delay, and the loader is built for next time.
        if (gameoverIAD == null)
        {
            action();
            //重建
            CreateGameoverIAD();
            return;
        }

        // Records the id of the interstitial placement about to be shown.
        shownIADID = gameoverIAD.ADID;
        gameoverIAD.showAD(action);
    }

    void CreateGameoverIAD()
    {
        gameoverIAD = new IAD(gameOverAdId);
        iads.AddLast(gameoverIAD);
    }
    //刷新更新 返回按钮 出生 按钮更新 出生更新
    public void ShowInterstitial(Action action)
    {
        // Same flow as ShowGameOverAd, but on the replay placement.
        if (replayIAD == null)
        {
            action();

            CreateReplayIAD();
            return;
        }

        shownIADID = replayIAD.ADID;
        replayIAD.showAD(action);
    }
    void CreateReplayIAD()
    {
        replayIAD = new IAD(replayId);
        iads.AddLast(replayIAD);
    }

    /// <summary>
    /// 释放出生插页
    /// </summary>
    /// <param name="aIAD"></param>
    public void ShowIRetry(Action aIAD)
    {
        // Same outcome as the other interstitial Show methods with the test inverted: show if the
        // loader exists, otherwise run the callback now and build it.
        if (retryIAD != null)
        {
            shownIADID = retryIAD.ADID;
            retryIAD.showAD(aIAD);
            return;
        }
        aIAD();

        CreateRetryIAD();
    }
    void CreateRetryIAD()
    {
        retryIAD = new IAD(iRetryId);
        iads.AddLast(retryIAD);
    }
    #endregion PlayIAD

    #region Rewarded
    /// <summary>
    /// 返回按钮广告
    /// </summary>
    /// <param name="action"></param>
    public void ShowBackRewardedAd(Action action, Action actionE)
    {
        // With no loader, the no-ad callback actionE runs immediately instead of the reward
        // callback.
        if (backRAD == null)
        {
            actionE();
            CreateBackRAD();
            return;
        }
  
        backRAD.showRAD(action,actionE);
    }
    void CreateBackRAD()
    {
        // The lambda runs every time this placement finishes caching a video, not just once.
        backRAD = new RAD(backRewardedAdId,()=> { btnBackCtr.checkClick(); });
        rads.AddLast(backRAD);
    }
    public bool backRewardISLoad()
    {
        // False only before the loader exists; otherwise RAD.isAdLoad decides, and it returns true
        // whenever willShowAd is off.
        if (backRAD == null)
        {
            return false;
        }
        return backRAD.isAdLoad();
    }

    /// <summary>
    /// 刷新按钮广告
    /// </summary>
    /// <param name="action"></param>
    public void ShowRewardedAd(Action action, Action actionE)
    {
        if (rewardAD == null)
        {
            actionE();
            CreateRewardAD();
            return;
        }
        rewardAD.showRAD(action, actionE);
    }

    void CreateRewardAD()
    {
        rewardAD = new RAD(refreshAdId, ()=> { btnRePlaySetCtr.checkClick(); });
        rads.AddLast(rewardAD);
    }

    public bool refreshRewardISLoad()
    {
        if (rewardAD == null)
        {
            return false;
        }
        return rewardAD.isAdLoad();
    }
    /// <summary>
    /// 炸弹按钮广告
    /// </summary>
    /// <param name="action"></param>
    public void ShowBombRewardedAd(Action action, Action actionE)
    {
        if (bombRAD == null)
        {
            actionE();
            CreateBombRAD();
            return;
        }
        bombRAD.showRAD(action, actionE);
    }

    void CreateBombRAD()
    {
        bombRAD = new RAD(bombRAdId, ()=> { bombSquareCtr.checkClick(); });
        rads.AddLast(bombRAD);
    }

    public bool bombRewardISLoad()
    {
        if (bombRAD == null)
        {
            return false;
        }
        return bombRAD.isAdLoad();
    }
    #endregion Rewarded

    /// <summary>
    /// 出生上次进度
    /// </summary>
    /// <param name="aIAD"></param>
    public void ShowPlayIAD(Action aIAD)
    {
        // Resume-progress interstitial; same fallback as ShowIRetry: run the callback at once and
        // create the loader when it is missing.
        if (playIAD != null)
        {
            shownIADID = playIAD.ADID;
            playIAD.showAD(aIAD);
            return;
        }
        aIAD();
        CreatePlayIAD();
    }
    void CreatePlayIAD()
    {
        playIAD = new IAD(iPlayId);
        iads.AddLast(playIAD);
    }


    public AndroidJavaObject GetActivity()
    {
        // Reads the static currentActivity field of Unity's UnityPlayer class once and caches it;
        // the banner needs it to attach its native view.
        if (activity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }

    //下一步返回或者继续
    #region IAD
    private class IAD : ByteDance.Union.IFullScreenVideoAdListener,
    ByteDance.Union.IFullScreenVideoAdInteractionListener
    {
        /// <summary>
        /// Callback stored by showAD and run after the ad closes, or after a delay when no ad is
        /// ready.
        /// </summary>
        private Action actionClose;
        public string ADID;
        ByteDance.Union.FullScreenVideoAd ad;
        /// <summary>
        /// Set only in OnFullScreenVideoCached, so an ad that has arrived but is not yet cached
        /// does not count as ready.
        /// </summary>
        bool isLoad;
        public IAD(string ADID)
        {
            this.ADID = ADID;
            if (instance.willShowAd)
            {
                LoadAd();
            }
        }
        void LoadAd()
        {
            // Clearing state before the request keeps isAdLoad false until the new video is
            // cached.
            ad = null;
            isLoad = false;
            ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
                        .SetCodeId(ADID) 
                        .SetSupportDeepLink(true)
                        .SetImageAcceptedSize(1080, 1920)
                        .SetOrientation(ByteDance.Union.AdOrientation.Vertical)
                        .Build();
            instance.AdNative.LoadFullScreenVideoAd(adSlot, this);
        }

        /// <summary>
        /// WaitForSeconds runs on scaled time, so the 0.4 s delay stretches or stalls with
        /// Time.timeScale.
        /// </summary>
        IEnumerator ActionDo(Action action)
        {
            //处理Action广告问题
            yield return new WaitForSeconds(0.4f);
            if (action != null)
            {
                try
                {
                    //先后台调用后回调甲方无法调用
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        /// <summary>
        /// Three outcomes: show the cached ad, or, when none is ready, schedule the callback and
        /// start a reload, or, with ads off, only schedule the callback.
        /// </summary>
        public void showAD(Action action)
        {
            this.actionClose = action;
            if (instance.willShowAd)
            {
                if (isAdLoad())
                {
                    ad.ShowFullScreenVideoAd();
                }
                else
                {
                    // The callback is not held back waiting for an ad; the reload only serves a
                    // later showAD.
                    instance.StartCoroutine(ActionDo(actionClose));
                    LoadAd();
                }
            }
            else
            {
                instance.StartCoroutine(ActionDo(actionClose));
            }
        }
        public bool isAdLoad()
        {
            return (ad != null && isLoad);
        }
        public void OnError(int code, string message)
        {
            // Leaves ad untouched, but isAdLoad is now false, so the next showAD runs the callback
            // and requests again.
            isLoad = false;
        }

        public void OnFullScreenVideoAdLoad(ByteDance.Union.FullScreenVideoAd ad)
        {
            this.ad = ad;
            // Registers this object for show and close events; readiness still waits for the
            // cached callback.
            ad.SetFullScreenVideoAdInteractionListener(this);
        }

        public void OnFullScreenVideoCached()
        {
            isLoad = true;
        }


        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {
        }

        public void OnAdShow()
        {
            
        }

        public void OnAdVideoBarClick()
        {
            
        }

        public void OnAdClose()
        {
            // The callback is scheduled before the reload starts, and the stored actionClose stays
            // set until the next showAD replaces it.
            ad = null;
            isLoad = false;
            instance.StartCoroutine(ActionDo(actionClose));
            LoadAd();
        }

        public void OnVideoComplete()
        {

        }

        public void OnSkippedVideo()
        {
           
        }

        public void OnVideoError()
        {

        }

    }
    #endregion IAD

    #region RAD
    /// <summary>
    /// Rewarded-video loader for one placement, holding two callbacks: actionLoad, fixed at
    /// construction and run whenever a video is cached, and actionReward, replaced by each showRAD
    /// call.
    /// </summary>
    private class RAD : ByteDance.Union.IRewardVideoAdListener,
        ByteDance.Union.IRewardAdInteractionListener
    {
        private Action actionLoad;
        private Action actionReward;
        public string ADID;
        ByteDance.Union.RewardVideoAd ad;
        bool isLoad;
        public RAD(string ADID, Action actionLoad)
        {
            this.ADID = ADID;
            this.actionLoad = actionLoad;
            if (instance.willShowAd)
            {
                LoadAD();
            }
        }
        void LoadAD()
        {
            ad = null;
            isLoad = false;
            ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
                        .SetCodeId(ADID)
                        .SetSupportDeepLink(true)
                        .SetImageAcceptedSize(1080, 1920)
                        .SetRewardName("次数")
                        .SetRewardAmount(1)
                        .SetUserID("")
                        .SetMediaExtra("")
                        .SetOrientation(ByteDance.Union.AdOrientation.Vertical)
                        .Build();
            instance.AdNative.LoadRewardVideoAd(adSlot, this);
        }

        /// <summary>
        /// Same delayed, exception-logging callback runner as in IAD, with a 0.3 s scaled-time
        /// delay.
        /// </summary>
        IEnumerator ActionDo(Action action)
        {
            //处理Action广告问题
            yield return new WaitForSeconds(0.3f);
            if (action != null)
            {
                try
                {
                    //先后台调用后回调甲方无法调用
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        /// <summary>
        /// With ads off, the reward callback is scheduled directly. With ads on and nothing ready,
        /// the no-ad callback is scheduled and a reload starts.
        /// </summary>
        public void showRAD(Action actionReward, Action actionNoAD)
        {
            this.actionReward = actionReward;
            if (instance.willShowAd)
            {
                if (isAdLoad())
                {
                    ad.ShowRewardVideoAd();
                }
                else
                {
                    instance.StartCoroutine(ActionDo(actionNoAD));
                    LoadAD();
                }
            }
            else
            {
                //判断成功无广告？
                instance.StartCoroutine(ActionDo(actionReward));
            }
        }

        public void ADLoaded()
        {
            //IOS回调关不掉
            if (isAdLoad())
            {
                instance.StartCoroutine(ActionDo(actionLoad));
            }
        }
        public void ADReward(string adid)
        {
            // Ignores reward notices for other placement ids.
            if (ADID.Equals(adid))
            {
                instance.StartCoroutine(ActionDo(actionReward));
            }
        }
        public bool isAdLoad()
        {
            //广告成功失败
            return (!instance.willShowAd||(ad != null && isLoad));
        }
        public void OnError(int code, string message)
        {
        }

        public void OnRewardVideoAdLoad(ByteDance.Union.RewardVideoAd ad)
        {
            this.ad = ad;
            ad.SetRewardAdInteractionListener(this);
        }

        public void OnRewardVideoCached()
        {
            // Marks the video playable and notifies the owning button through actionLoad.
            isLoad = true;
            //播放可用根据情况加载
            instance.StartCoroutine(ActionDo(actionLoad));
        }

        #region 未使用
        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {
            
        }
        #endregion 未使用

        public void OnAdShow()
        {

        }

        public void OnAdVideoBarClick()
        {
            
        }

        public void OnAdClose()
        {
            // Only reloads; the reward is granted from OnVideoComplete, not on close.
            ad = null;
            isLoad = false;
            LoadAD();
        }

        public void OnVideoComplete()
        {
            //完成
            instance.StartCoroutine(ActionDo(actionReward));
        }

        public void OnVideoError()
        {

        }
        
        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
         
        }
    }
    #endregion RAD

    #region BAD
    /// <summary>
    /// Express banner loader. isLoading stays true from the request until an error, an empty result
    /// or HintBannerAD, which stops ShowBannerAd from sending overlapping requests.
    /// </summary>
    private class BAD : ByteDance.Union.IExpressAdListener,
        ByteDance.Union.IExpressAdInteractionListener,
        ByteDance.Union.IDislikeInteractionListener
    {
        public string ADID;
        ByteDance.Union.ExpressAd ad;
        bool isLoad;
        bool isLoading;

        public BAD(string ADID)
        {
            //正常加载广告
            if (instance.willShowAd)
            {
                // When willShowAd is false, ADID stays unset and no load starts here, though a
                // later ShowBannerAd can still start one.
                this.ADID = ADID;
                LoadAd();
            }
        }
        void LoadAd()
        {
            isLoad = false;
            isLoading = true;

            // Requests a single 600x90 express banner in vertical orientation.
            ByteDance.Union.AdSlot adSlot = new ByteDance.Union.AdSlot.Builder()
                        .SetCodeId(bannerID)
                        .SetExpressViewAcceptedSize(600, 90)
                        .SetSupportDeepLink(true)
                        .SetImageAcceptedSize(1080, 1920)
                        .SetAdCount(1)
                        .SetOrientation(ByteDance.Union.AdOrientation.Vertical)
                        .Build();
            instance.AdNative.LoadExpressBannerAd(adSlot, this);
        }

        public void OnError(int code, string message)
        {
            isLoading = false;
        }
        #region ExpressAd.Listener
        public void OnExpressAdLoad(List<ExpressAd> ads)
        {
           
            // Only the first ad in the list is used and shown at once. An empty list clears
            // isLoading so a later ShowBannerAd can request again.
            var itr = ads.GetEnumerator();
            if (itr.MoveNext())
            {
                isLoad = true;
                ad = itr.Current;
                ShowBannerAd();
            }
            else
            {
                isLoading = false;
            }
        }
        public void ShowBannerAd()
        {
            if (ad != null && isLoad)
            {
                // 30 * 1000 = 30000 is passed as the banner slide interval.
                ad.SetSlideIntervalTime(30 * 1000);
                // This object serves as both the interaction and the dislike listener for the
                // native banner.
                NativeAdManager.Instance().ShowExpressBannerAd(instance.GetActivity(), ad.handle, this, this);
            }
            else
            {
                // With no ad and no request pending, start one; the banner then shows itself from
                // OnExpressAdLoad.
                if (!isLoading)
                {
                    LoadAd();
                }
            }
        }
        /// <summary>
        /// 隐藏广告
        /// </summary>
        public void HintBannerAD()
        {
            if (ad != null)
            {
                // Destroys the native view through its handle and resets all three flags, so the
                // next ShowBannerAd starts a fresh load.
                NativeAdManager.Instance().DestoryExpressAd(ad.handle);
                ad = null;
                isLoad = false;
                isLoading = false;
            }
        }
        /// <summary>
        /// 隐藏广告
        /// </summary>
        public void DestroyBannerAD()
        {
            if (ad != null)
            {
                NativeAdManager.Instance().DestoryExpressAd(ad.handle);
                ad = null;
                isLoad = false;
                isLoading = false;
            }
        }
        #endregion ExpressAd.Listener

        #region IExpressAdInteractionListener

        public void OnAdViewRenderSucc(ExpressAd ad, float width, float height)
        {
        }

        public void OnAdViewRenderError(ExpressAd ad, int code, string message)
        {
        }

        public void OnAdShow(ExpressAd ad)
        {
        }

        public void OnAdClicked(ExpressAd ad)
        {
        }

        public void OnAdClose(ExpressAd ad)
        {
        }

        #endregion //IExpressAdInteractionListener

        #region IDislikeInteractionListener

        public void OnSelected(int var1, string var2) {
        }

        public void OnCancel()
        {
        }

        #endregion // IDislikeInteractionListener
    }

    #endregion BAD
}
