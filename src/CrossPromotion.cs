/*
 * Serializable record of a promoted game: its title, image link and Android download link.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CrossPromotion
{

    public string TitleGame = string.Empty;

    public string LinkImage = string.Empty;

    public string LinkDownloadAndroid = string.Empty;
}
