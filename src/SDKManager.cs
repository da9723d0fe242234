/*
 * Mostly forwards each call unchanged to SdkBridge: sharing, recording, event and config lookups,
 * ads, purchases, leaderboards and achievements. Ad, purchase and restore results come back
 * asynchronously and are routed to GameManager's panels. The instance is created lazily as a
 * component on the GameManager object. showAdsType and productKind record the pending request, so
 * each callback is handled according to the most recent PlayVideoAd or Purchase call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SDKManager : MonoBehaviour {
    // The singleton
    static private SDKManager m_Instance = null;
    /// <summary>
    /// Adds the component to GameManager's object on first access. Nothing else assigns m_Instance,
    /// so an instance placed in a scene is never used here.
    /// </summary>
    static public SDKManager Instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<SDKManager>();
            }
            return m_Instance;
        }
    }

    private string googleStoreUrl = "https://play.google.com/store/apps/details?id=com.meltavik.squashybug";

    /// <summary>
    /// Selects which panel gets a video ad's result: 0 is the end panel, 1 the character panel and
    /// 2 the revive panel. It is set by PlayVideoAd and read in PlayVideoAdFinished.
    /// </summary>
    private int showAdsType;
    /// <summary>
    /// Set by Purchase. A successful non-vip purchase goes to the menu panel when this is 1, and to
    /// the character panel for any other value.
    /// </summary>
    private int productKind;

    public void InitSDK()
    {
        // The payment setup registers a single product key.
        string[] productKeys = {"com.meltavik.squashybug.ghskyvip"};
        SdkBridge.SDK_Init();
        SdkBridge.PAY_Init(productKeys);
    }

    #region Share

    public void DF_ShareWithPic(string msg, string url, string picPath)
    {
        SdkBridge.DF_ShareWithPic(msg, url, picPath);
    }

    #endregion
    #region EnjoyPlay

    public bool EP_IsSupport()
    {
        return SdkBridge.EP_IsSupport();
    }

    public bool EP_FaceCamIsSupport()
    {
        return SdkBridge.EP_FaceCamIsSupport();
    }

    public bool EP_IsRecording()
    {
        return SdkBridge.EP_IsRecording();
    }

    public void EP_StartRecord()
    {
        SdkBridge.EP_StartRecord();
    }

    public void EP_StopRecord()
    {
        SdkBridge.EP_StopRecord();
    }

    public void EP_ShowMainPage()
    {
        SdkBridge.EP_ShowMainPage();
    }

    public void EP_OpenFaceCamera()
    {
        SdkBridge.EP_OpenFaceCamera();
    }

    public void EP_CloseFaceCamera()
    {
        SdkBridge.EP_CloseFaceCamera();
    }

    public void EP_ShowSharingModal()
    {
        SdkBridge.EP_ShowSharingModal();
    }

    public void EP_SetMetadata(string key, object value)
    {
        SdkBridge.EP_SetMetadata(key, value);
    }

    public bool EP_FaceCamIsRecordingPermissionGranted()
    {
        return SdkBridge.EP_FaceCamIsRecordingPermissionGranted();
    }

    public bool EP_FaceCamIsSessionRunning()
    {
        return SdkBridge.EP_FaceCamIsSessionRunning();
    }

    public void EP_FaceCamRequestRecordingPermission()
    {
        SdkBridge.EP_FaceCamRequestRecordingPermission();
    }

    #endregion

    #region Umeng

    public void UmengGameEvent(string eventKey)
    {
        SdkBridge.UM_Event(eventKey);
    }

    public string GetUmengGameConfig(string key)
    {
        return SdkBridge.UM_GetConfigParamForKey(key);
    }

    #endregion

    #region MoPub Ads

    public void HideBanner()
    {
        // A vip flag above 0 in PlayerPrefs makes this skip hiding the banner, just as it skips
        // showing ads.
        if( PlayerPrefs.GetInt("meltavik_vip",0)>0)
        return;

        SdkBridge.AD_HideBanner();
    }

    public void ShowBanner()
    {
        // No banner appears until at least one game has been counted, and none appears once the
        // vip flag is set.
        if( GameManager.GameCount < 1 )
        return;

        if( PlayerPrefs.GetInt("meltavik_vip",0)>0)
        return;
        SdkBridge.AD_ShowBanner();
    }

    public void ShowInterstitial()
    {
         if( PlayerPrefs.GetInt("meltavik_vip",0)>0)
        return;
        // When the remote config value is exactly "on", one call in three plays a video ad
        // instead: Range(0,3) yields 0, 1 or 2, and only 0 passes. Any other config value always
        // shows an interstitial.
        if (GetUmengGameConfig("SDKCombo_ShowVideo").Equals("on"))
        {
            if (UnityEngine.Random.Range(0, 3) < 1)
            {
                PlayVideoAd(0);
            }
            else
            {
                SdkBridge.AD_ShowInterstitial();
            }
        }
        else
        {
            SdkBridge.AD_ShowInterstitial();
        }
    }

    public bool CanPlayVideoAd()
    {
        return SdkBridge.AD_CanPlayAd();
    }

    public void PlayVideoAd(int type = 0)
    {
        showAdsType = type;
        // The result arrives later in PlayVideoAdFinished. A second request before then overwrites
        // showAdsType, so the first result goes to the second request's panel.
        SdkBridge.AD_PlayAd(PlayVideoAdFinished);
    }

    protected void PlayVideoAdFinished(int result)
    {
        // Only 1 counts as success. Other results are ignored, except for type 2, where the revive
        // panel is told the revive was cancelled.
        if (result == 1)
        {
            if (showAdsType == 0)
            {
                GameManager.Instance.endPanel.PlayAdsSuccess();
            }
            else if (showAdsType == 1)
            {
                GameManager.Instance.characterPanel.PlayAdsSuccess();
            } else if( showAdsType == 2)
            {
                GameManager.Instance.revivePanel.ReviveOK();
            }
        }
        else
        {
          if( showAdsType == 2)
          {
          GameManager.Instance.revivePanel.ReviceCancel();
          }
        }
    }

    #endregion

    #region purchase

    public void ResortProduct()
    {
        SdkBridge.PAY_ResortProduct(ResortProductCallBack);
    }

    /// <summary>
    /// Each restored product key is passed to the character panel; an empty list does nothing.
    /// </summary>
    protected void ResortProductCallBack(List<string> product)
    {
        if (product.Count > 0)
        {
            Debug.Log("ResortProduct ok");

            foreach (string s in product)
            {
                GameManager.Instance.characterPanel.RestoreOK(s);
            }
        }
    }

    public void Purchase(string productKey, bool nonConsume, int kind = 0)
    {
        productKind = kind;
        if (nonConsume)
        {
            SdkBridge.PAY_PurchaseNonConsumableProduct(productKey, PurchaseCallBack);
        }
        else
        {
            SdkBridge.PAY_PurchaseConsumableProduct(productKey, PurchaseCallBack);
        }
    }

    /// <summary>
    /// The callback object's text is used as the product key. A failed purchase does nothing.
    /// </summary>
    protected void PurchaseCallBack(bool result, object callback)
    {
        if (result)
        {
            // A key containing "vip" goes to GameManager's VIP handler. Otherwise productKind
            // picks the menu or character panel, and the vip flag is also stored and saved, which
            // stops banners and interstitials.
            if (callback.ToString().Contains( "vip"))
            {
                GameManager.Instance.PurchaseVIPOK(callback.ToString());
            }
            else 
            if (productKind == 1)
            {
                GameManager.Instance.menuPanel.PurchaseOK((callback.ToString()));
                PlayerPrefs.SetInt("meltavik_vip", 1);
                PlayerPrefs.Save();
            }
            else
            {
                GameManager.Instance.characterPanel.PurchaseOK((callback.ToString()));
                PlayerPrefs.SetInt("meltavik_vip", 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
        }
    }

    public Hashtable GetAllProductPrice()
    {
        return SdkBridge.PAY_GetAllProductPrice();
    }

    #endregion

    #region Game center

    /// <summary>
    /// Returns the bridge's support check, not whether a session is actually connected.
    /// </summary>
    public bool GameServerIsConnected()
    {
        return SdkBridge.GC_IsSupport();
    }

    public void GameCenterConnect()
    {
        SdkBridge.GC_Init();
    }

    public void GameCenterDisconnect()
    {
    }

    public void ShowLeaderboards()
    {
        SdkBridge.GC_ShowLeaderboard();
    }

    public void ShowLeaderboard(string leaderboardKey)
    {
    }

    public void SendLeaderboard(string leaderboardKey, int score)
    {
        // The bridge takes the score first and the leaderboard key second.
        SdkBridge.GC_ReportGameScore(score, leaderboardKey);
    }

    public void ShowAchievements()
    {
        SdkBridge.GC_ShowAchievements();
    }

    public void UnlockAchievement(string achievementKey)
    {
    }
    #endregion

    #region rate
    public void RateGame()
    {
        // Opens the game's store page through the platform's URL handler.
        Application.OpenURL(googleStoreUrl);
    }
    #endregion
    #region help
    public void sendHelpToEmail()
    {
        SdkBridge.Tool_EmailNewSupportTicket("City Runner","support@studio.example",string.Empty);

    }
    #endregion
}
