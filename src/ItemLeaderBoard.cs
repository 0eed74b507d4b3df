/*
 * Fills one leaderboard row. SetInfo writes the player's avatar, rank, score and name, and tints
 * the row when the name matches the local signed-in user's name. SetSpriteMedal then shows a medal
 * icon on the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemLeaderBoard : MonoBehaviour
{
    public Image imgIconUser;
    public Text txtScore;
    public Text txtName;
    public Image Bg;
    public Image imgIconMedal;
    public Text txtRankIndex;

    public void SetInfo(InfoUser info,Sprite medal = null)
    {
        if (info != null)
        {
            if (info.image != null)
            {
                // The sprite covers the whole texture, with its pivot at the centre.
                Rect rect = new Rect(0, 0, info.image.width, info.image.height);
                Sprite sprite = Sprite.Create(info.image, rect, new Vector2(0.5f, 0.5f));
                imgIconUser.sprite = sprite;
            }

            // Every row starts with its medal hidden, so SetSpriteMedal must be called after
            // SetInfo for a medal to stay visible.
            imgIconMedal.gameObject.SetActive(false);
            txtRankIndex.text = info.rankIndex.ToString();
            txtScore.text = info.score.ToString();
            txtName.text = info.name;

            Debug.Log("idlocal= " + Plugin.GameServiceController.instance.NameUserLocal + "- " + info.name);
            if (info.name == Plugin.GameServiceController.instance.NameUserLocal)
            {
                Color color;
                ColorUtility.TryParseHtmlString(GameConfig.MyColor, out color);
                Bg.color = color;
                Debug.Log("local user login google play services");
            }
        }
    }

    public void SetSpriteMedal(Sprite spritemedal)
    {
        imgIconMedal.sprite = spritemedal;
        imgIconMedal.gameObject.SetActive(true);
    }
}
