/*
 * Wraps the Facebook SDK in one scene object that persists across scenes. Awake keeps the first
 * instance and either initializes or reactivates the SDK, and game time is paused while the SDK's
 * own UI hides the game. Sharing either posts a link or captures the screen and uploads it as a
 * photo. If the user is logged out, login with publish permission runs first, and for the
 * screenshot path a flag makes the login callback resume the upload. Both share paths end in
 * ShareCallback, which reports the outcome on the notice panel of whichever scene is active.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Set only when ShareScreenshot had to log in first. AuthCallback reads it to resume the
    /// upload, then clears it whatever the login outcome.
    /// </summary>
    private bool m_IsCallingShare;
    /// <summary>
    /// While true, the share result notice is suppressed. ShareCallback sets it to true after every
    /// result, so only a result that arrives while it is false shows a notice.
    /// </summary>
    public static bool IsNeedCancelMessage;

    private static FacebookManager m_Instance;
    public static FacebookManager Instance { get { return m_Instance; } }

    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;

            // Unity keeps only root objects across scene loads, so a nested instance stays bound
            // to its scene.
            if (transform.parent == null)
            {
                DontDestroyOnLoad(this);
            }

            // If the SDK is already initialized, app activation is simply logged again instead of
            // re-running Init.
            if (!FB.IsInitialized)
            {
                FB.Init(InitCallback, OnHideUnity);
            }
            else
            {
                FB.ActivateApp();
            }
        }
        else if (this != m_Instance)
        {
            // A second copy destroys its whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            string message = string.Format("FacebookManager OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
                FB.IsLoggedIn,
                FB.IsInitialized);

            Debug.Log(message);
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Freezes game time while the SDK shows its UI over the game, and restores normal
            // speed once the game is shown again.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #region login

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log(FB.IsLoggedIn);
            var permissions = AccessToken.CurrentAccessToken;

            Debug.Log(permissions.UserId);
            foreach (string perm in permissions.Permissions)
            {
                Debug.Log(perm);
            }

            // Resumes the screenshot share that triggered this login.
            if (m_IsCallingShare)
            {
                ShareScreenshot();
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
        m_IsCallingShare = false;
    }

    public void LoginFB()
    {
        Debug.Log("LoginFB");
        List<string> permissions = new List<string>();
        permissions.Add("publish_actions");
        FB.LogInWithPublishPermissions(permissions, AuthCallback);
    }
    #endregion

    #region share

    public void ShareFB()
    {
        // Login does not resume a link share, so a logged-out call only starts login and ShareFB
        // must be called again afterwards.
        if (!FB.IsLoggedIn)
        {
            LoginFB();
            return;
        }

        System.Uri contentUrl = new System.Uri("https://developers.facebook.com/");
        string contentTitle = "Riot Road Fight";
        string contentDescription = "Funny game";
        System.Uri photoUrl = new System.Uri("http://imageshack.com/a/img908/1595/2zKwT9.png");
        FB.ShareLink(contentUrl, contentTitle, contentDescription, photoUrl, ShareCallback);
    }

    private void ShareCallback(IResult result)
    {
        string message = string.Empty;
        string description = string.Empty;
        // A cancelled share counts as a failure even when there is no error text.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            message = "Failed!";
            description = "Error. Please try again.";
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else
        {
            message = "Congratulation!";
            description = "Share successfully";
            Debug.Log("ShareLink success!");
        }
        if (!IsNeedCancelMessage)
        {
            // The notice panel of the scene the player is in: the game's, or else the menu's.
            NotifyInfo notifyInfo = InGameManager.Instance != null ? InGameManager.Instance.PanelNotifyInfo
                : MainMenu.Instance.PanelNotifyInfo.transform.GetChild(0).GetComponent<NotifyInfo>();
            notifyInfo.SetInfo(message, 0, description, true, false);
            notifyInfo.ShowNotifyInfo();
        }
        IsNeedCancelMessage = true;
    }

    public void ShareScreenshot()
    {
        if (!FB.IsLoggedIn)
        {
            m_IsCallingShare = true;
            LoginFB();
            return;
        }
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        int width = Screen.width;
        int height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // ReadPixels must run after rendering has finished, otherwise it captures an incomplete
        // frame.
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToJPG(65);
        // Once encoded to JPEG bytes at quality 65 the texture is no longer needed, so it is
        // released right away.
        Destroy(tex);

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");

        // Uploads the bytes as a photo of the logged-in user. The result goes through the same
        // ShareCallback as link shares.
        FB.API("me/photos", HttpMethod.POST, ShareCallback, wwwForm);
    }
    #endregion
}
