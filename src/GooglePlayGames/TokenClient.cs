namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using System;
    using GooglePlayGames.Native;
    using GooglePlayGames.Native.PInvoke;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Abstract interface implemented by token provider.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email of the authenticated player.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Gets the auth code for the user.
        /// </summary>
        string GetAuthCode();

        /// <summary>
        /// Gets a token for the logged in use that can be
        /// used to verify the user on a backend.
        /// </summary>
        string GetIdToken();

        /// <summary>
        /// Signout from the provider.
        /// </summary>
        void Signout();

        /// <summary>
        /// Requests the authcode to be included in the OnAuthResponse.
        /// </summary>
        /// <param name="flag">If true, the authcode will be requested, otherwise it will not be.</param>
        void SetRequestAuthCode(bool flag, bool forceRefresh);

        /// <summary>
        /// Requests the email to be included in the OnAuthResponse.
        /// </summary>
        /// <param name="flag">If true, the email will be requested, otherwise it will not be.</param>
        void SetRequestEmail(bool flag);

        /// <summary>
        /// Requests the Id Token to be included in the OnAuthResponse.  On Google Play Games,
        /// this also will run server auth code through the OAuth endpoint to retrieve the token.
        /// </summary>
        /// <param name="flag">If true, the id token will be requested, otherwise it will not be.</param>
        void SetRequestIdToken(bool flag);

        /// <summary>
        /// Sets the web client identifier.
        /// </summary>
        /// <param name="webClientId">Web client identifier.</param>
        void SetWebClientId(string webClientId);

        /// <summary>
        /// Sets the name of the account that should be used to authenticate.
        /// This is usually the email or game tag (for PGS) of the account.
        /// </summary>
        /// <param name="accountName">The account name.</param>
        void SetAccountName(string accountName);

        /// <summary>
        /// Adds the oauth scopes to be requested on iOS.
        /// </summary>
        /// <param name="scopes">Scopes to request.</param>
        void AddOauthScopes(string[] scopes);

        /// <summary>
        /// Sets whether the pop ups that display during auth flows should be shown.
        /// This is only supported on iOS (Native).
        /// </summary>
        /// <param name="flag">If <c>true</c> pop ups will be hidden, otherwise they'll display as necessary.</param>
        void SetHidePopups(bool flag);

        /// <summary>
        /// Determines whether this token client needs to run.
        /// In the past we would always run the token client.
        /// </summary>
        /// <returns><c>true</c> if this instance needs to run; otherwise, <c>false</c>.</returns>
        bool NeedsToRun();

        /// <summary>
        /// Fetches the tokens and reports the outcome to the callback as an int status code.
        /// </summary>
        void FetchTokens(Action<int> callback);
    }
}
