/*
 * Sets up a single persistent component that routes game calls to the Android plugin's ads,
 * analytics, game services, in-app purchase, cloud-save and sharing APIs. Each feature is behind
 * an inspector flag, and a disabled flag makes its methods return early. Awake initialises the
 * plugin with MyEventHandler, then creates ad slots from listPubAndroid, which show and hide later
 * address by index. String callbacks are parsed into typed values and raised through C# events for
 * transactions, prices, cloud changes, cloud data and sign-in. Achievements and leaderboards are
 * looked up by list index in inspector-filled lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace PluginProps
{
	/// <summary>
	/// Serializable so that lists of these ad settings can be edited in the Unity inspector.
	/// </summary>
	[Serializable]
	public class Pub
	{
		public string identifier;
		public bool isiPad;
		public AdType type;
		public AdPos posX;
		public AdPos posY;
	}

	/// <summary>
	/// Android ad entry that Awake passes to initPub; device picks which device type a banner is
	/// created for.
	/// </summary>
	[Serializable]
	public class PubAndroid
	{
		public AdProvider provider;
		public AdType type;
		public AdPos posX;
		public AdPos posY;
		public string identifier;
		public PubChooser.DeviceType device;
	}
}

public class PluginScript : MonoBehaviour
{
    public bool mmusiaEnable = false;
    public bool inApp = false;
    public bool tracker = false;
    public bool gameCenter = false;
    public bool pub = false;
    public bool cloud = false;
    public string idenTrackerIOS;
    public bool googleAnalyticsV1 = false;
    public string idenTrackerAndroid;
    public string idApp;
    public string InMobiAppId;
    public List<PluginProps.InApp> listInApp = new List<PluginProps.InApp>();
    public delegate void PluginInAppDelegate(bool buy, PluginProps.InAppType type, string idInApp);

    public delegate void PluginInAppPriceDelegate(string idInApp, string price);

    public delegate void PluginCloudDelegate(string keyvalue);

    public delegate void PluginDataCloudDelegate(byte[] data);

    public delegate void PluginFinishCloudDelegate();

    public delegate void PluginSignInDelegate();

    public event PluginInAppDelegate InAppTransaction;

    public event PluginInAppPriceDelegate InAppPrice;

    public event PluginCloudDelegate CloudChange;

    public event PluginFinishCloudDelegate CloudFinish;

    public event PluginDataCloudDelegate CloudData;

    public event PluginSignInDelegate SignIn;

    public List<PluginProps.Pub> listPub = new List<PluginProps.Pub>();
    public List<PluginProps.PubAndroid> listPubAndroid = new List<PluginProps.PubAndroid>();

    public List<PluginProps.Achievement> listAchievements = new List<PluginProps.Achievement>();
    public List<PluginProps.Leaderboard> listLeaderboards = new List<PluginProps.Leaderboard>();

    /// <summary>
    /// Set by the first Awake to run; later copies destroy themselves, so Instance refers to that
    /// first component.
    /// </summary>
    private static PluginScript instance = null;

    public static PluginScript Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Stored by saveImageInAlbum and read by OnFinishSaveImageInAlbum.
    /// </summary>
    private GameObject targetSIA = null;
    private string callbackSIA = null;
    private string pathSIA = null;

    private int idLastPub = 0;
    /// <summary>
    /// indexLastPub counts the slots initPub has added; banners skipped for another device type
    /// take none.
    /// idLastPub is the slot that showPub and hidePub act on.
    /// </summary>
    private int indexLastPub = 0;
    private void Awake()
    {
        // A second PluginScript, for example one in a scene loaded again, removes itself and its
        // GameObject, so the plugin is initialised only once.
        if(instance != null && instance != this)
        {
            Destroy(this);
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);

        // Registers MyEventHandler as the receiver of plugin callbacks before any ad, tracker or
        // game services setup runs.
        AndroidPlugin.Core.Initialize(new MyEventHandler());

        if (tracker)
        {
            initTracker(idenTrackerAndroid);
        }

        if (gameCenter)
        {
            initGameCenter();
        }

        initMMUSIA();

        if (pub)
        {
            // The loop variable hides the pub field here; inside initPub the name still means the
            // field.
            foreach (PluginProps.PubAndroid pub in listPubAndroid)
            {
                // posX and posY are merged with a bitwise OR into the single AdPos that initPub
                // takes.
                initPub(pub.identifier,pub.type,pub.posX|pub.posY,pub.provider,pub.device);
            }
        }

	if (string.IsNullOrEmpty (idApp)) {
		Debug.LogWarning ("idApp vide, le ask4rate ne fonctionnera pas");
	}


        // Makes slot 0, the first ad that initPub actually created, the one showPub and hidePub
        // use.
        changeDefaultPub(0);
    }

    public void openItunes(string url)
    {
        if (!mmusiaEnable)
        {
            return;
        }
        Application.OpenURL(url);
    }

    public void initMMUSIA()
    {
        if (!mmusiaEnable)
        {
            return;
        }

    }

    public void showMoreGames()
    {
        if (!mmusiaEnable)
        {
            return;
        }

        AndroidPlugin.Mmusia.showMoreGames();
    }

    public void showOtherGames()
    {
        if (!mmusiaEnable)
        {
            return;
        }

        AndroidPlugin.Mmusia.showOtherGames();
    }

    public void showNews()
    {
        if (!mmusiaEnable)
        {
            return;
        }

        AndroidPlugin.Mmusia.showNews();
    }

    public void showPromo()
    {
        if (!mmusiaEnable)
        {
            return;
        }
    }

    public void startAsk4Rate()
    {
        AndroidPlugin.Mmusia.startAsk4Rate();
    }

    public void rate()
    {
        AndroidPlugin.Core.showGooglePlayGamePage();
    }

    public void showAsk4Rate()
    {
        AndroidPlugin.Mmusia.showAsk4Rate();
    }

    public void initPub(string adKey,PluginProps.AdType adType,PluginProps.AdPos adPos,PluginProps.AdProvider provider,PubChooser.DeviceType device)
    {
        if (!pub)
        {
            return;
        }
        // Only banner types are filtered by device; any other ad type is added whatever the
        // device.
        PubChooser.DeviceType dType = PubChooser.getDeviceType();
        if (adType == PluginProps.AdType.BANNER || adType == PluginProps.AdType.SMARTBANNER)
        {
            if (dType == device)
            {
                AndroidPlugin.Adskit.addAdView(adKey, provider, adType, adPos);
            }
            else
            {
                // Returning here skips setKeywords below, so indexLastPub does not advance. For
                // [phone banner, tablet banner, interstitial] on a phone, the interstitial takes
                // slot 1.
                return;
            }
        }
        else
        {
            AndroidPlugin.Adskit.addAdView(adKey, provider, adType, adPos);
        }

        // Keywords are set on the slot just added, then indexLastPub moves on so each added ad
        // gets the next index.
        AndroidPlugin.Adskit.setKeywords(indexLastPub++, new string[] { "Bubble Blast", "Zuma", "Free game" });
    }

    public static bool isTablet()
    {
        try
        {
            // Diagonal in inches. For example, 1080x1920 at 440 dpi gives 2.45 x 4.36, about 5.0
            // in, so not a tablet. The cutoff is 6. An unknown dpi (0) counts as a phone.
            if (Screen.dpi == 0f)
            {
                return false;
            }
            float screenWidth = (Screen.width / Screen.dpi);
            float screenHeight = (Screen.height / Screen.dpi);
            double tabletSize = Mathf.Sqrt((screenWidth * screenWidth) + (screenHeight * screenHeight));
            return (tabletSize >= 6);
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void movePub(PluginProps.AdPos adPos)
    {
        if (!pub)
        {
            return;
        }
    }

    public void showPub()
    {
        if (!pub)
        {
            return;
        }
        // Acts only on the slot chosen by changeDefaultPub, 0 after Awake.
        AndroidPlugin.Adskit.showAds(idLastPub);
    }

    public void hidePub()
    {
        if (!pub)
        {
            return;
        }
        AndroidPlugin.Adskit.hideAds(idLastPub);
    }

    public void changeDefaultPub(int idPub)
    {
        if (!pub)
        {
            return;
        }
        // Not checked against the number of slots created; the index goes to the plugin unchanged.
        idLastPub = idPub;
    }

    public void initTracker(string idTracker)
    {
        if (!tracker)
        {
            return;
        }
    }

    public void track(string track)
    {
        Debug.Log(track);
        // The message is logged even when tracking is off; only the plugin call is gated.
        if (!tracker)
        {
            return;
        }
		
		AndroidPlugin.Analytics.trackAndDispatch(track);
    }

    public void initGameCenter()
    {
        if (!gameCenter)
        {
            return;
        }
    }

    public void resetAchievement()
    {
        if (!gameCenter)
        {
            return;
        }
    }

    public void submitAchievement(int idAchievement, int percent)
    {
        if (!gameCenter)
        {
            return;
        }
        if (!AndroidPlugin.GameServices.isSignedIn())
        {
            return;
        }
        // Only completion is reported: any value below 100 does nothing, and this path has no
        // partial progress.
        if (percent >= 100)
        {
            // idAchievement is a list index, not an Android id; an index outside listAchievements
            // throws ArgumentOutOfRangeException.
            AndroidPlugin.GameServices.Achievements.unlock(listAchievements[idAchievement].idAndroid);
        }
    }

    public void submitAchievementAndroidIncrement(int idAchievement, int value)
    {
        if (!gameCenter)
        {
            return;
        }
        if (!AndroidPlugin.GameServices.isSignedIn())
        {
            return;
        }
        // Adds value steps to an incremental achievement, found by list index as in
        // submitAchievement.
        AndroidPlugin.GameServices.Achievements.increment(listAchievements[idAchievement].idAndroid, value);
    }

    public int getAchievementIncrementalActualNumber(int idAchievement)
    {
        if (!gameCenter)
        {
            return -1;
        }
        if (!AndroidPlugin.GameServices.isSignedIn())
        {
            return -1;
        }
        return -1;
    }

    public void submitScore(int idLeaderboard, int score)
    {
        if (!gameCenter)
        {
            return;
        }
        // Gated only by the gameCenter flag, unlike the achievement calls, which also require
        // sign-in.
        AndroidPlugin.GameServices.Leaderboards.submitScore(listLeaderboards[idLeaderboard].idAndroid, score);
    }

    public void showLeaderboardAchievements()
    {
        if (!gameCenter)
        {
            return;
        }
    }

    public void showAchievements()
    {
        AndroidPlugin.GameServices.Achievements.show();
    }

    public void showLeaderboards()
    {
        AndroidPlugin.GameServices.Leaderboards.showAll();
    }

    public void GPGSLogin()
    {
        AndroidPlugin.GameServices.signIn();
    }


    public void GPGSLogout()
    {
        AndroidPlugin.GameServices.signOut();
    }

    public bool isGameCenterAvailable()
    {
        if (!gameCenter)
        {
            return false;
        }

        return false;
    }

    public bool isSignedIn()
    {
        return AndroidPlugin.GameServices.isSignedIn();
    }

    public void initInApp()
    {
        if (!inApp)
        {
            return;
        }
    }

    public void addInApp(string inAppIden)
    {
        if (!inApp)
        {
            return;
        }
    }

    public void startInApp()
    {
        if (!inApp)
        {
            return;
        }
    }

    public void retrieveInfoInApp()
    {
        if (!inApp)
        {
            return;
        }
    }

    public void showBuyFeature(string featureID, string title, string desc, string developerPayload)
    {
        if (!inApp)
        {
            return;
        }

		// The product id is lowercased before it goes to the plugin.
		AndroidPlugin.Inapp.purchaseItem(featureID.ToLower(), developerPayload);
    }

    public void restorePurchases()
    {
        if (!inApp)
        {
            return;
        }

		// Asks the plugin for existing purchases; the results come back through
		// Inapp_onPurchaseDetails on the event handler.
		AndroidPlugin.Inapp.loadPurchaseDetails();
    }

    public void showFacebook(string idPage)
    {
        // Uses the Facebook app's page link when the app is installed, otherwise opens a fixed web
        // page in the browser.
        if (AndroidPlugin.Core.HasFacebookApp())
        {
            Application.OpenURL("fb://page/" + idPage);
        }
        else
        {
            Application.OpenURL("http://www.facebook.com/ExampleStudio");
        }
    }

    public void share(string msg, string subject, string title)
    {
        AndroidPlugin.Core.share(msg, subject, title, "http://m.example-studio.example/BBMarbles/");
    }

    public void saveImageInAlbum(string path, GameObject target, string callback)
    {
        // Only one request is remembered at a time; a second call before completion replaces the
        // target, callback and path.
        targetSIA = target;
        callbackSIA = callback;
        pathSIA = path;
    }

    private void OnFinishSaveImageInAlbum(string n)
    {
        if (targetSIA != null)
        {
            // Sends the stored path, not the argument n, to the stored method; DontRequireReceiver
            // means a missing method is not an error.
            targetSIA.SendMessage(callbackSIA, pathSIA, SendMessageOptions.DontRequireReceiver);
        }
        // Cleared so that a repeated completion call sends nothing.
        targetSIA = null;
    }

    public void cancelAllNotifications()
    {
    }

    public void notify(int seconds, string msg)
    {
    }

    public void notifyRepeat(int seconds, string msg, PluginProps.CalendarUnit unit)
    {
    }

    public void showWeb(string title, string url)
    {
		AndroidPlugin.Core.showBrowser(url);
    }

    public void initCloud()
    {
        if (!cloud)
        {
            return;
        }

		if (AndroidPlugin.GameServices.isSignedIn())
		{
			// Loads state key 0, the same key that saveDataForCloud writes.
			AndroidPlugin.GameServices.AppState.load(0);
		}
    }

    public void resetCloud()
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveBoolForCloud(string key, bool val)
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveIntForCloud(string key, int val)
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveFloatForCloud(string key, float val)
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveStringForCloud(string key, string val)
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveBytesForCloud(string key, byte[] data, int length)
    {
        if (!cloud)
        {
            return;
        }
    }

    public void saveDataForCloud(byte[] data, int length)
    {
        if (!cloud)
        {
            return;
        }
		// Sends the whole array to state key 0; length is not used.
		AndroidPlugin.GameServices.AppState.updateImmediate(0, data);
	}

    public string getPName()
    {
        return AndroidPlugin.Core.getPackageName();
    }

    public void getTypeInApp(string str,out PluginProps.InAppType type, out string identifier)
    {
        // Expects "type/identifier", where type is an integer: "2/coins" gives (InAppType)2 and
        // "coins". A string with no slash throws IndexOutOfRangeException, and a non-numeric type
        // throws FormatException.
        string[] split = str.Split('/');
        type = (PluginProps.InAppType)int.Parse(split[0]);
        identifier = split[1];
    }

    public void transactionOk(string idInApp)
    {
        Debug.Log("transactionOk");
        // Parsing happens only when there is a subscriber, so a malformed id throws only then.
        if (InAppTransaction != null)
        {
            PluginProps.InAppType inAppType;
            string identifier;
            getTypeInApp(idInApp,out inAppType, out identifier);
            InAppTransaction(true, inAppType, identifier);
        }
    }

    public void transactionNok(string idInApp)
    {
        Debug.Log("transactionNok");
        if (InAppTransaction != null)
        {
            PluginProps.InAppType inAppType;
            string identifier;
            getTypeInApp(idInApp, out inAppType, out identifier);
            InAppTransaction(false, inAppType,identifier);
        }
    }

    public void transaction(bool buy , PluginProps.InAppType type ,string idInApp)
    {
        Debug.Log("transaction"+type);
        if (InAppTransaction != null)
        {
            InAppTransaction(buy, type, idInApp);
        }
    }

    public void retrievePrice(string idInApp)
    {
        // Expects "identifier/price": "gems/1.99" sets price "1.99" on the entry with identifier
        // "gems". Anything after a second slash is ignored.
        string[] split = idInApp.Split('/');
        foreach (PluginProps.InApp inApp in listInApp)
        {
            if (inApp.identifier == split[0])
            {
                inApp.price = split[1];
                if (InAppPrice != null)
                {
                    InAppPrice(split[0], split[1]);
                }
                // Only the first matching entry is updated and reported; with no match, nothing
                // changes and no event is raised.
                break;
            }
        }
    }

    public string getPrice(string idInApp)
    {
        foreach(PluginProps.InApp inApp in listInApp)
        {
            if (inApp.identifier == idInApp)
            {
                return inApp.price;
            }
        }
        // Also the result for an unknown identifier, so callers cannot tell that apart from an
        // entry with a null price.
        return null;
    }

    public void changeCloudValue(string keyvalue)
    {
        if (CloudChange != null)
        {
            CloudChange(keyvalue);
        }
    }

    public void finishChangeCloud(string keyvalue)
    {
        if (CloudFinish != null)
        {
            // The keyvalue argument is not passed on; subscribers only learn that the change has
            // finished.
            CloudFinish();
        }
    }

    public void DataCloud(string data)
    {
        // Decodes base64 text into bytes before raising CloudData; invalid base64 throws
        // FormatException.
        DataCloud(System.Convert.FromBase64String(data));
    }

    public void DataCloud(byte[] data)
    {
        if (CloudData != null)
        {
            CloudData(data);
        }
    }

    public void sign()
    {
        if (SignIn != null)
        {
            SignIn();
        }
    }
}
