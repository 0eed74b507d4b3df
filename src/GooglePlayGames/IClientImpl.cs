namespace GooglePlayGames
{
    #region Internal classes

    /// <summary>
    /// The object encapsulating the underlying client.
    /// Not meant to be accessed except internally (for testing
    /// purposes.)
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration for the Native implementation.
        /// </summary>
        /// <param name="clientConfig">Client configuration.</param>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
                BasicApi.PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Creates the TokenClient for the native implementation.
        /// </summary>
        /// <param name="reset">If true, reset the client.</param>
        GooglePlayGames.TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Fetches player stats for the native client at the given pointer. The callback receives a
        /// status code along with the stats, so check the status before using them.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
                System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);

        /// <summary>
        /// Sets the gravity for popups.
        /// </summary>
        /// <param name="apiClient">Client.</param>
        /// <param name="gravity">Gravity.</param>
        void SetGravityForPopups(System.IntPtr apiClient,
                GooglePlayGames.BasicApi.Gravity gravity);
    }
    #endregion
}
