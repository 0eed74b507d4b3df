/*
 * Builds the leaderboard screen from Google Play Games data. LoadLeaderBoardData clears old rows,
 * then starts two loads at once: the top three scores and up to ten scores around the local
 * player. Each load fetches scores, then the matching user profiles, turns them into InfoUser
 * records, and spawns one row per record over successive frames through WaitingCreateUser. The
 * player-centred load then opens the panel, and both loads end by calling ShowMedal. Spawned rows
 * are kept in lstObjData so the next reset can destroy them. LoadScoreCenterPlayer is a separate
 * path through Unity's Social API that builds the centred rows from a rank range.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Data for one row, filled by AddUser from a profile and its matching score.
/// </summary>
public class InfoUser
{
    public int rankIndex;
    public string id;
    public string name;
    public Texture2D image;
    public long score;
}

public class LeaderBoard : MonoBehaviour
{
    /// <summary>
    /// Row templates: ObjItem is cloned under Content for centred rows, and ObjItemTopUser is
    /// cloned under ContentTopUser for the top rows.
    /// </summary>
    public GameObject ObjItem;

    public GameObject ObjItemTopUser;

    public GameObject Content;

    public GameObject ContentTopUser;

    public GameObject Panel_LeaderBoard;

    public GameObject Text_Loading;

    /// <summary>
    /// Number of rows requested in the player-centred load, and the range count used in
    /// LoadScoreCenterPlayer.
    /// </summary>
    const int m_kMaxRankUser = 10;

    /// <summary>
    /// Number of top rows. ShowMedal has a medal for each of the three.
    /// </summary>
    const int m_kMaxTopUser = 3;

    private ItemLeaderBoard itemLeaderBoard;

    private List<InfoUser> lstInfoUserTop = new List<InfoUser>();

    private List<InfoUser> lstInfoUserCenter = new List<InfoUser>();

    /// <summary>
    /// Every spawned row from either list, kept only so ResetLeaderBoard can destroy them.
    /// </summary>
    private List<GameObject> lstObjData = new List<GameObject>();

    /// <summary>
    /// Linear search by user ID; returns the first match, or null when no score has that ID.
    /// </summary>
    IScore GetScore(IScore[] scores, string idUser)
    {
        for (int i = 0; i < scores.Length; i++)
        {
            if (scores[i].userID == idUser)
            {
                return scores[i];
            }
        }
        return null;
    }

    List<string> GetUserIds(IScore[] scores)
    {
        List<string> userIds = new List<string>();
        foreach (var score in scores)
            userIds.Add(score.userID);
        return userIds;
    }

    /// <summary>
    /// Rank and score come from the score whose user ID matches the profile, so rows follow the
    /// order of the profiles array, not the order of the scores.
    /// </summary>
    void AddUser(IUserProfile user, IScore[] scores, ref List<InfoUser> lstInfo)
    {
        InfoUser u = new InfoUser();
        u.id = user.id;
        u.name = user.userName;
        u.image = user.image;
        var score = GetScore(scores, user.id);
        u.score = score.value;
        u.rankIndex = score.rank;
        lstInfo.Add(u);
    }

    void LeaderBoardLoader(LeaderboardStart typestart, int countUser, List<InfoUser> lstData, GameObject referencespawn)
    {
        // Both callbacks run asynchronously. lstData is captured, so records land in the list
        // passed in (lstInfoUserTop or lstInfoUserCenter) whenever the loads return.
        PlayGamesPlatform.Instance.LoadScores(Plugin.GameServiceController.instance.googlePlayService.leaderboardID, typestart, countUser, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
            {
                var newscores = data.Scores;
                List<string> lstuser = GetUserIds(newscores);
                PlayGamesPlatform.Instance.LoadUsers(lstuser.ToArray(),
                    (IUserProfile[] users) =>
                    {
                        var count = users.Length;
                        for (int i = 0; i < count; i++)
                        {
                            AddUser(users[i], newscores, ref lstData);
                        }

                        UnityEngine.Events.UnityAction onComplete = null;
                        GameObject Lbcontent = Content;
                        // The content parent and finishing step depend only on the load type;
                        // anything other than TopScores is treated as the player-centred list.
                        if (typestart != LeaderboardStart.TopScores)
                        {
                            onComplete = Show_Panel_LeaderBoard;
                        }
                        else
                        {
                            Lbcontent = ContentTopUser;
                            // The top rows may come after the panel has opened.
                            onComplete = ShowMedal;
                        }
                        StartCoroutine(WaitingCreateUser(lstData, referencespawn, Lbcontent, onComplete));
                    });

            });
    }

    private void ResetLeaderBoard()
    {
        // Clearing the lists and destroying old rows first keeps a reopened board from showing
        // rows twice.
        lstInfoUserCenter.Clear();
        lstInfoUserTop.Clear();
        for (int i = 0; i < lstObjData.Count; i++)
        {
            Destroy(lstObjData[i]);
        }
        lstObjData.Clear();
    }

    void HideLeaderboard()
    {
        gameObject.SetActive(false);
        Text_Loading.SetActive(false);
        Panel_LeaderBoard.SetActive(false);
    }

    public void LoadLeaderBoardData()
    {
        // The loading text stays visible until Show_Panel_LeaderBoard swaps it for the panel.
        gameObject.SetActive(true);
        Text_Loading.SetActive(true);
        Panel_LeaderBoard.SetActive(false);
        ResetLeaderBoard();
        

        // Both loads run in parallel. The panel opens when the player-centred one finishes.
        // ShowMedal runs at the end of each load, so the medals are set whichever ends last.
        LeaderBoardLoader(LeaderboardStart.TopScores, m_kMaxTopUser, lstInfoUserTop,ObjItemTopUser);
        LeaderBoardLoader(LeaderboardStart.PlayerCentered, m_kMaxRankUser, lstInfoUserCenter,ObjItem);
    }



    IEnumerator WaitingCreateUser(List<InfoUser> lstInfouser, GameObject referenceObj, GameObject parentContent, UnityEngine.Events.UnityAction onCompleted = null)
    {
        // Each row waits for the end of a frame, so rows appear one per frame. An empty list still
        // reaches onCompleted after one frame.
        yield return new WaitForEndOfFrame();
        // The count is taken once, so records added after the coroutine starts are not spawned by
        // it.
        int count = lstInfouser.Count;
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForEndOfFrame();
            SpawnInfoUser(lstInfouser[i], referenceObj, parentContent);
        }
        if (onCompleted != null)
        {
            onCompleted();
        }
    }


    void SpawnInfoUser(InfoUser info, GameObject referenceItem, GameObject parentContent)
    {
        // The clone is reparented, has its scale reset to one, and is activated, so even an
        // inactive template yields a visible row.
        var itemclone = GameObject.Instantiate(referenceItem, Vector3.zero, Quaternion.identity) as GameObject;
        itemclone.transform.SetParent(parentContent.transform);
        itemclone.transform.localScale = Vector3.one;
        itemclone.SetActive(true);

        lstObjData.Add(itemclone);

        ItemLeaderBoard item = itemclone.GetComponent<ItemLeaderBoard>();
        string str = "ItemLeaderBoard is ";
        if (item != null)
        {
            item.SetInfo(info);
            str += "NOT null";
        }
        else
        {
            str += "null";
        }
        Debug.Log(str);
    }


    void Show_Panel_LeaderBoard()
    {
        Text_Loading.SetActive(false);
        Panel_LeaderBoard.SetActive(true);
        ShowMedal();
    }

    /// <summary>
    /// Child 0 is skipped; the top rows are at children 1–3, gold to copper. A medal whose row is
    /// not there yet, or with fewer than three players, is skipped.
    /// </summary>
    void ShowMedal()
    {
        // Uses BattleManager's resources, so BattleManager.Instance must exist whenever a load
        // finishes.
        ResourceManager resResource = BattleManager.Instance.resources;
        int indexUser = 1;
        ItemLeaderBoard item;
        if (ContentTopUser.transform.childCount > indexUser)
        {
            item = ContentTopUser.transform.GetChild(indexUser).GetComponent<ItemLeaderBoard>();
            item.SetSpriteMedal(resResource.GetMedalByType(MedalEnum.Gold));
        }

        indexUser = 2;
        if (ContentTopUser.transform.childCount > indexUser)
        {
            item = ContentTopUser.transform.GetChild(indexUser).GetComponent<ItemLeaderBoard>();
            item.SetSpriteMedal(resResource.GetMedalByType(MedalEnum.Silver));
        }

        indexUser = 3;
        if (ContentTopUser.transform.childCount > indexUser)
        {
            item = ContentTopUser.transform.GetChild(indexUser).GetComponent<ItemLeaderBoard>();
            item.SetSpriteMedal(resResource.GetMedalByType(MedalEnum.Copper));
        }
    }

    void LoadScoreCenterPlayer(ILeaderboard myLeaderboard)
    {
        ILeaderboard userCenterBoard = Social.CreateLeaderboard();
        userCenterBoard.id = Plugin.GameServiceController.instance.gameCenter.leaderboardID;
        // Starts five ranks above the local player, clamped to rank 1. Rank 12 gives from 7,
        // covering ranks 7 to 16; rank 3 gives -2, clamped to 1, covering ranks 1 to 10.
        int minUserScore = (myLeaderboard.localUserScore.rank - 5);
        if (minUserScore < 1)
        {
            minUserScore = 1;
        }
        userCenterBoard.range = new UnityEngine.SocialPlatforms.Range(minUserScore, m_kMaxRankUser);
        Debug.Log("minUserScore= " + minUserScore);

        userCenterBoard.LoadScores((bool userCenter) =>
        {
            if (userCenter)
            {
                Debug.Log("userCenterBoard.range " + userCenterBoard.range.from + " " + userCenterBoard.range.count);
                IScore[] lstUserCenter = userCenterBoard.scores;
                List<string> lstUserId = GetUserIds(lstUserCenter);

                Social.LoadUsers(lstUserId.ToArray(),
                    (IUserProfile[] usersCenter) =>
                    {
                        // A fresh list is made on each call, so this path leaves lstInfoUserTop
                        // and lstInfoUserCenter untouched, and its rows go under Content.
                        List<InfoUser> lstInfoUserTemp = new List<InfoUser>();
                        for (int i = 0; i < usersCenter.Length; i++)
                        {
                            AddUser(usersCenter[i], lstUserCenter, ref lstInfoUserTemp);
                        }
                        Debug.Log("lstInfoUserCenter " + lstInfoUserCenter.Count);
                        StartCoroutine(WaitingCreateUser(lstInfoUserTemp, ObjItem, Content, Show_Panel_LeaderBoard));
                    });
            }
            else
            {
                // A failed score load hides the whole leaderboard, not just the centred rows.
                Debug.Log("error leaderboard user center");
                HideLeaderboard();
            }
        });
    }
}
