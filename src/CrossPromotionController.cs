/*
 * Promotion panel whose buttons hide the panel's contents or open the promoted game's download
 * link.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross promotion panel: close and open the download link.
/// </summary>
public class CrossPromotionController : MonoBehaviour
{
    string KEYNUM = "CrossPromotionNum";

    public string LinkFile;

    public CrossPromotion crossPromotion;

    public Image imgBG;

    public void ButtonClose()
    {
        // Hides every direct child, while this object itself stays active.
        foreach (Transform item in transform)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ButtonDownload()
    {
        // Opens the link first, then logs the download event through the main menu's analytics.
        Application.OpenURL(crossPromotion.LinkDownloadAndroid);

        MainMenu.Instance.googleAnalytics.LogEvent("Panel", "DownloadRiotWar", "PanelDownloadRiotWar", 1);
    }
}
