/*
 * Decides from the play count and a server-set frequency whether to request and then show an
 * interstitial, and wraps the banner calls. CheckLoadingAd and CheckShowingAd use the same test,
 * so for a given NbPlay the request and the delayed show both happen or neither does. Both return
 * false at once when NoAds is set.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {
    private static AdmobManager m_Instance = null;

    public static AdmobManager instance {
        get {
            if (m_Instance == null) {
                // Reuses a manager already in the scene; otherwise it clones the prefab loaded
                // from Resources under that name.
                m_Instance = FindObjectOfType(typeof(AdmobManager)) as AdmobManager;
                if (m_Instance == null) {
                    AdmobManager prefab = Resources.Load("AdmobManager", typeof(AdmobManager)) as AdmobManager;
                    m_Instance = Instantiate(prefab) as AdmobManager;
                }
            }
            return m_Instance;
        }
    }


    private string interstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string bannerId = "YOUR_ADMOB_BANNER_ID";

    void Start () {
        DontDestroyOnLoad(this);
    }

    public bool CheckLoadingAd() {							//Y A T IL UNE PUB A LOADER
        if (GlobalDatas.NoAds) {
            return false;
        }

        Debug.Log("nb play "+GlobalDatas.NbPlay + " freq = "+ServerManager.Frequence);
        // With Frequence 3, NbPlay 6 gives 6 % 3 == 0 and a request is made; NbPlay 7 gives 1 and
        // nothing is requested.
        if (GlobalDatas.NbPlay % ServerManager.Frequence == 0) {			//JE GERE LA FREQ AVEC NBPLAY
            Debug.Log("requesting admob interstitial");
            Prime31.AdMobAndroid.requestInterstital(interstitialId);
            return true;
        } else {
            return false;
        }
    }

    public bool CheckShowingAd() {							//Y A T IL UNE PUB A SHOW
        if (GlobalDatas.NoAds) {
            return false;
        }
        if (GlobalDatas.NbPlay % ServerManager.Frequence == 0) {			//JE GERE LA FREQ AVEC NBPLAY
            Debug.Log("showing admob interstitial");
            ShowAdWithDelay();
            return true;
        } else {
            return false;
        }
       
    }


    public void ShowAdWithDelay() {
        // Invoke finds the method by its string name, so renaming ShowAd would silently stop the
        // display. The delay is in seconds and comes from ServerManager.
        Invoke("ShowAd", ServerManager.Delayvar);
    }

    public void ShowAd() {
        bool ready = Prime31.AdMobAndroid.isInterstitalReady();
        // If the ad has not finished loading, nothing is shown and no retry is scheduled.
        if (!ready)
            return;
        Prime31.AdMobAndroid.displayInterstital();
    }

    public void ShowBanner() {
        // Passing false to hideBanner makes the banner visible.
        Prime31.AdMobAndroid.hideBanner(false);
    }

    public void HideBanner() {
        Prime31.AdMobAndroid.hideBanner(true);
    }
    public void CreateBanner() {
        Prime31.AdMobAndroid.createBanner(bannerId, AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
    }
}
