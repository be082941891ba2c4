/*
 * A persistent singleton that loads and shows Google Mobile Ads banners, interstitials and
 * rewarded videos, and starts the Facebook SDK once. Awake keeps the first instance and destroys
 * any later copy, and Start requests a banner and an interstitial. ShowInterstitial spaces
 * interstitials at least GlobalVariable.timerad seconds apart and requests a fresh one after every
 * attempt. ShowAd stores the callback that HandleRewardBasedVideoRewarded later calls with a gem
 * amount, so ShowAd must run before a reward arrives for that callback to be the one paid.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
public class ShowAdmob : MonoBehaviour
{
    /// <summary>
    /// Lazily finds an instance in the loaded scenes when none is stored yet; it stays null if the
    /// scene has no ShowAdmob.
    /// </summary>
    public static ShowAdmob Instance
    {
        get {
            if (mInstance == null) {
                mInstance = FindObjectOfType<ShowAdmob>();
            }
            return mInstance;
        }
    }

    private static ShowAdmob mInstance = null;
    BannerView bannerView;
    InterstitialAd interstitial;

    /// <summary>
    /// Time.time of the last interstitial attempt that passed the spacing check. While it is 0 the
    /// check is skipped, so an instance whose Awake runs at Time.time 0 lets its first interstitial
    /// through at once.
    /// </summary>
    float timecallshowinter;


    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// RequestRewardVideoAds runs again after every show; this flag keeps OnAdRewarded subscribed
    /// once, so one reward calls the handler once.
    /// </summary>
    private bool rewardBasedEventHandlersSet = false;
    /// <summary>
    /// The callback stored by the latest ShowAd call, invoked with the gem amount when a reward is
    /// granted.
    /// </summary>
    GlobalFunction.IntEvent onSuccessEvent;

    void Awake()
    {
        // Taken before the duplicate check, so ShowAd's IsLoaded call has a reference even before
        // any rewarded request was made.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (mInstance)
        {
			// A second copy, for example one arriving with a reloaded scene, removes itself so the
			// stored singleton stays the only one.
			Destroy(this.gameObject);
        }
        else
        {
            mInstance = this;
            DontDestroyOnLoad(this.gameObject);

            timecallshowinter = Time.time;


            if (!Facebook.Unity.FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);
            }
            else
            {
                // Already initialized, signal an app activation App Event
                Facebook.Unity.FB.ActivateApp();
            }
        }
    }

    void OnInitComplete()
    {

    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity");

    }

    /// <summary>
    /// Each call builds a new banner and a new interstitial and replaces the stored references with
    /// them.
    /// </summary>
    public void SetAdmobGoogle()
    {
        RequestBanner();
        RequestInterstitial();
    }


    void Start()
    {
        SetAdmobGoogle();
    }


    void Update()
    {
     
    }

    private void RequestBanner()
    {
        string adUnitId = GlobalVariable.banneradmob;

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
  
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Uses the mediation unit id when GlobalVariable.mediationadmob is set, otherwise the plain
    /// one. A new InterstitialAd is created on every call, because ShowInterstitial requests the
    /// next ad right after showing one.
    /// </summary>
    public void RequestInterstitial()
    {
        if (GlobalVariable.mediationadmob)
            interstitial = new InterstitialAd(GlobalVariable.mediationinteradmob);
        else
            interstitial = new InterstitialAd(GlobalVariable.interadmob);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;

        // Load the interstitial with the request.

        interstitial.LoadAd(createAdRequest());
    }

  



    public void RequestRewardVideoAds()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedEventHandlersSet = true;

            rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        }

        // Load the rewarded video ad with the request.
        AdRequest request = new AdRequest.Builder().Build();
        // The ad unit is always GlobalVariable.mediationrewardedvideoadmob, whatever the mediation
        // flag says.
        rewardBasedVideo.LoadAd(request,GlobalVariable.mediationrewardedvideoadmob);
    }

    /// <summary>
    /// Counts rewards in GlobalVariable.numbercalladsunity and stores year, month and day run
    /// together, then a colon and the count, under "adsunity". The counter is raised before the
    /// check, so rewards one to four pay 100 gems and the fifth onward pays 50. For example, a
    /// count of 4 becomes 5 and pays 50.
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        GlobalVariable.numbercalladsunity++;

       var timeNow = System.DateTime.Now.Year +""+ System.DateTime.Now.Month + "" + System.DateTime.Now.Day + ":" + GlobalVariable.numbercalladsunity;
        PlayerPrefs.SetString("adsunity", timeNow);

        int gem = 100;
        if (GlobalVariable.numbercalladsunity >= 5)
            gem = 50;
        
        onSuccessEvent.Invoke(gem);
       

    }

    /// <summary>
    /// When a rewarded ad is ready it is shown and the next one is requested straight away.
    /// Otherwise only a request is made and the callback waits, so the caller has to call ShowAd
    /// again once an ad has loaded.
    /// </summary>
    public void ShowAd(GlobalFunction.IntEvent onSuccessEvent)
    {
        Debug.Log("@@@ ShowAd 111");
        this.onSuccessEvent = onSuccessEvent;
        if (rewardBasedVideo.IsLoaded())
        {
             Debug.Log("@@@ ShowAd 2224353");
            rewardBasedVideo.Show();
            RequestRewardVideoAds();

        }
     
        else
        {
            RequestRewardVideoAds();
            Debug.Log("@@@ ShowAd 333");
        }
      
    }

    AdRequest createAdRequest()
    {
      return new AdRequest.Builder().Build();
    }


    public void hideBanner()
    {

        if (bannerView != null)
            bannerView.Hide();

    }
    public void showBanner()
    {
        if (bannerView != null)
            bannerView.Show();
    }

    /// <summary>
    /// Example with timerad 30 and a last attempt at 100: a call at 120 returns (20 &lt; 30), and a
    /// call at 131 goes on and stores 131. The stamp is updated even when no ad is loaded, so a
    /// failed attempt also starts a new wait.
    /// </summary>
    public void ShowInterstitial()
    {

        if (timecallshowinter > 0)
        {
            float timehiding = Time.time - timecallshowinter;
            if (timehiding < GlobalVariable.timerad)
                return;
        }
        timecallshowinter = Time.time;

        if (interstitial.IsLoaded())
        {
           
            interstitial.Show();
          
                RequestInterstitial();
        }
        else
        {
            print("Interstitial is not ready yet.");
             RequestInterstitial();

        }

    }

   


    /// <summary>
    /// Only logs; the banner is shown by the ad library on load.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }



    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
     
    }
}
