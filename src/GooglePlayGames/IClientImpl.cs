/*
 * Platform factory contract: it builds the platform configuration, creates a token client for a
 * player id with a reset flag, and loads player stats asynchronously through a native API client
 * pointer.
 */
namespace GooglePlayGames {

internal interface IClientImpl {

    GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
    TokenClient CreateTokenClient(string playerId, bool reset);
    void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
}
}
