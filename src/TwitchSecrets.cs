using UnityEngine;

/// <summary>
/// Use this file to write in your secrets key necessary for the Twitch API connection
/// </summary>
public static class TwitchSecrets
{
    public static string userID = "YOUR_TWITCH_USER_ID";
    public static string userName = "demo_chat_account";
    /// <summary>
    /// Found in https://dev.twitch.tv/console/apps, this key is for identification, so it will be exposed on the game binary
    /// </summary>
    public static string clientID = "YOUR_TWITCH_CLIENT_ID";
    /// <summary>
    /// Found in https://dev.twitch.tv/console/apps, DO NOT EXPOSE THIS KEY OR YOU WILL BE RESTARTING YOUR KEYS SINCE MALICIOUS USERS CAN USE THIS KEY TO USE YOUR APP FOR OTHER PURPOSES
    /// </summary>
    public static string clientSecret = "YOUR_TWITCH_CLIENT_SECRET";
    /// <summary>
    /// This string contains authorization to access our bot, once the bot is ready to use everything this key will expire, since this is the basic version for demostration you may be able to see diferent outcomes between builds/releases/editor
    /// </summary>
    public static string accessToken = "YOUR_TWITCH_ACCESS_TOKEN";
    /// <summary>
    /// Then this token is used if you need to refresh your accessToken, but by now it is used in vain
    /// </summary>
    public static string refreshToken = "YOUR_TWITCH_REFRESH_TOKEN";
}
