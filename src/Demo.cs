using UnityEngine;

public class Demo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Button handler that asks the shared UnityAdsControl instance to show an ad.
    /// </summary>
    public void buttonShow()
    {
        UnityAdsControl.instance.ShowUnityAds();
    }
}
