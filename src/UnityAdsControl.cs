/*
 * Keeps one persistent ad controller that plays a rewarded video and reports the outcome. A scene
 * copy registers itself in Awake or is found lazily by the instance getter, and either way it
 * survives scene loads, while later duplicates are destroyed. ShowUnityAds checks readiness before
 * showing; the result callback grants GameConfig.VIDEO_BONUS coins only when the video finished,
 * then fills and shows the menu's notification panel.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsControl : MonoBehaviour {

    private static UnityAdsControl _instance;

    public static UnityAdsControl instance {
        get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType<UnityAdsControl> ();
                if (_instance == null)
                    return null;

                DontDestroyOnLoad (_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake () {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad (this);
        } else if (this != _instance) {
            Destroy (this.gameObject);
        }
    }

    void Start () {

    }

    [ContextMenu ("ShowUnityAds")]
    public void ShowUnityAds () {
        ShowAdVideoAds ();
    }


    void ShowAdVideoAds () {
        string zoneID = "rewardedVideo";
        ShowOptions options = new ShowOptions ();
        options.resultCallback = AdCallbackhandler;
        // When no ad is ready the callback never fires, so no coins or notification follow.
        if (Advertisement.IsReady ())
            Advertisement.Show (zoneID, options);
        else
            Debug.Log ("video ads error");
    }

    public bool isReadyAdsVideo () {
        return Advertisement.IsReady ();
    }

    void AdCallbackhandler (ShowResult result) {
        NotifyInfo notifi = MainMenu.Instance.PanelNotifyInfo.transform.GetChild (0).GetComponent<NotifyInfo> ();
        switch (result) {
            case ShowResult.Finished:
                BattleManager.Instance.playerInfo.AddCoin (GameConfig.VIDEO_BONUS, true);
                notifi.SetInfo ("Congratulation!", GameConfig.VIDEO_BONUS, "Recieved", false, true);
                break;
            // Skipped and failed both show the same zero-coin failure notice.
            case ShowResult.Skipped:
                Debug.Log ("Ad skipped. Son, I am dissapointed in you");
                notifi.SetInfo ("Failed!", 0, "Not complete! Recieved", false, true);
                break;
            case ShowResult.Failed:
                Debug.Log ("I swear this has never happened to me before");
                notifi.SetInfo ("Failed!", 0, "Not complete! Recieved", false, true);
                break;
        }
        notifi.ShowNotifyInfo ();
    }
}
