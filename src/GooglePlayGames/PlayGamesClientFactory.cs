namespace GooglePlayGames
{
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    /// <summary>
    /// Instantiates a platform-specific implementation of IPlayGamesClient.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Gets the platform-specific implementation of the Play Games Client interface.
        /// </summary>
        /// <returns>The platform Play Games client.</returns>
        /// <param name="config">Configuration object for the client.</param>
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            // Inside the editor every call goes to DummyClient. Any other player, not only
            // Android, gets a NativeClient built on an AndroidClient.
            if (Application.isEditor)
            {
                GooglePlayGames.OurUtils.Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            GooglePlayGames.OurUtils.Logger.d("Creating Android IPlayGamesClient Client");
            return new NativeClient(config, new AndroidClient());
        }
    }
}
