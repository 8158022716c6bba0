using System;
using UnityEngine;

namespace CrossPromo
{
    /// <summary>
    /// Defines platform types for the game.
    /// </summary>
    public enum GamePlatform
    {
        /// <summary>
        /// None means no override in the test settings and is never sent as a real platform choice.
        /// </summary>
        None,
        UnityEditor,
        Steam,
        EpicGames,
    }

    /// <summary>
    /// Specifies the level of debugging to be performed for Cross Promos.
    /// </summary>
    public enum PromoDebugLevel
    {
        None,
        Error,
        Warning
    }

    /// <summary>
    /// Contains settings for API endpoints and connection configuration.
    /// </summary>
    [Serializable]
    public class PromoConnectionSettings
    {
        /// <summary>
        /// Request and click URLs are built by plain concatenation, so the base and endpoints must
        /// keep their trailing slashes.
        /// </summary>
        public string BaseUrl = "https://cross.promo-server.example/api/promo/";
        public string RequestPromoEndPoint = "requestpromo/";
        public string RegisterClickEndPoint = "registerclick/";

        public string RequestPromoUrl => BaseUrl + RequestPromoEndPoint;
        public string RegisterClickUrl => BaseUrl + RegisterClickEndPoint;
    }

    /// <summary>
    /// Defines test-specific settings for simulating different platforms and conditions.
    /// </summary>
    [Serializable]
    public class PromoTestSettings
    {
        public GamePlatform TestPlatform;
        /// <summary>
        /// Used instead of the default delay only when running in the editor; zero allows a request
        /// on every launch.
        /// </summary>
        public long TestCheckPromoDelayInTicks;
        /// <summary>
        /// Blank or whitespace leaves the product name from the player settings in place.
        /// </summary>
        public string TestProjectName = string.Empty;
    }

    /// <summary>
    /// Represents configuration settings for the Cross Promo system.
    /// </summary>
    public class CrossPromoSettings : ScriptableObject
    {
        [Header("API Configuration")]
        public PromoConnectionSettings ConnectionSettings;

        [Header("Debug Configuration")]
        public PromoDebugLevel DebugLevel;

        [Header("Test Configuration")]
        public PromoTestSettings TestSettings;

        public string Version => "1.0.0";
        /// <summary>
        /// With the default, a new promo is requested at most once every ten days outside the
        /// editor.
        /// </summary>
        public long DefaultCheckPromoDelayInTicks => TimeSpan.FromDays(10).Ticks;
    }
}
