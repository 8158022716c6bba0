/*
 * Tests of the Obvovo.UnivarsalPlatform layer through the interfaces that SubSustemProvider gives
 * for one IMain, built fresh for each test and shut down in Dispose. Each test but the language
 * one calls _main.Initialize(); most results that come by callback arrive on _main.Update(), and
 * every handler appends a line to _events so the order of callbacks can be asserted.
 */
using System;
using System.Collections.Generic;
using Example;
using Obvovo.UnivarsalPlatform;
using Obvovo.UnivarsalPlatform.Achievements;
using Obvovo.UnivarsalPlatform.Stats;
using Obvovo.UnivarsalPlatform.Steam.Utilities;
using Obvovo.UnivarsalPlatform.UserProfiles;
using Xunit;

/// <summary>
/// Through the layer as the game reaches it, with the Steam state that the example ships.
/// </summary>
public sealed class SteamTests : IDisposable
{
    private readonly IMain _main;
    private readonly ILocalUserProfiles _profiles;
    private readonly IStats _stats;
    private readonly IAchievements _achievements;
    /// <summary>
    /// Handlers record a name and result here so tests can compare the exact sequence.
    /// </summary>
    private readonly List<string> _events = new List<string>();

    public SteamTests()
    {
        Program.RunRuntimeInitializeMethods();
        _main = MainProvider.Create();
        _profiles = SubSustemProvider.Get<ILocalUserProfiles>(_main);
        _stats = SubSustemProvider.Get<IStats>(_main);
        _achievements = SubSustemProvider.Get<IAchievements>(_main);
    }

    public void Dispose()
    {
        // xUnit calls this after each test, pairing every Create with a Shutdown.
        _main.Shutdown();
    }

    [Fact]
    public void UserProfilesGiveTheSteamUserAndTheirInfo()
    {
        // Before Initialize there is no user and requesting info fails.
        Assert.Equal(SteamUserId.Zero, _profiles.GetPrimaryLocalUserId());
        Assert.False(_profiles.RequestUserInfo(SteamUserId.Zero));

        Assert.True(_main.Initialize());
        var user = _profiles.GetPrimaryLocalUserId();
        Assert.NotEqual(SteamUserId.Zero, user);
        Assert.Equal(user, _profiles.GetLocalUserId(0));
        // Only index 0 holds a user; index 1 gives Zero.
        Assert.Equal(SteamUserId.Zero, _profiles.GetLocalUserId(1));
        Assert.Equal(0, _profiles.GetProfileIndex(user));

        _profiles.UserInfoReceived += (args) => _events.Add("info " + args.Result.IsSuccess);
        // The info event is recorded with no Update call, so it is raised during RequestUserInfo.
        Assert.True(_profiles.RequestUserInfo(user));
        Assert.Equal(new[] { "info True" }, _events);
        var info = _profiles.GetUserProfileInfo(user);
        Assert.Equal("Cozy Player", info.DisplayName);
        Assert.Equal("39734314", info.AccountId.ToString());
        Assert.Equal(64u, info.GetIcon(ImageSize.Medium).Width);
    }

    [Fact]
    public void StatsAreReceivedThenAddedAndSet()
    {
        Assert.True(_main.Initialize());
        var user = _profiles.GetPrimaryLocalUserId();
        var stat = new StatId("StorylinesCompleted");
        _stats.StatsReceived += (args) => _events.Add("received " + args.Result.IsSuccess);
        _stats.StatsStoreded += (args) => _events.Add("stored " + args.Result.IsSuccess);

        Assert.True(_stats.RequestStats(user));
        // The received callback and the values come with this update.
        _main.Update();
        Assert.Equal(3, _stats.GetStatValue(user, stat));

        // Adding 2 to 3 gives 5 after the update, whose store callback follows the earlier
        // received one.
        Assert.True(_stats.AddStatValue(user, stat, 2));
        _main.Update();
        Assert.Equal(5, _stats.GetStatValue(user, stat));
        Assert.Equal(new[] { "received True", "stored True" }, _events);

        // A set value reads back at once, without an update.
        Assert.True(_stats.SetStatValue(user, stat, 7));
        Assert.Equal(7, _stats.GetStatValue(user, stat));

        // A stat missing from the shipped state fails both add and set.
        Assert.False(_stats.AddStatValue(user, new StatId("Unknown"), 1));
        Assert.False(_stats.SetStatValue(user, new StatId("Unknown"), 1));
    }

    [Fact]
    public void AchievementsComeWithOneRequestAndUnlockAndLock()
    {
        Assert.True(_main.Initialize());
        var user = _profiles.GetPrimaryLocalUserId();
        var rainyDay = new AchievementId("ACH_RAINY_DAY");
        _achievements.AchievementsInfoReceived += (args) => _events.Add("info " + args.Result.IsSuccess);
        _achievements.AchievementsProgressReceived += (args) => _events.Add("progress " + args.Result.IsSuccess);
        _achievements.AchievementUnlocked += (args) => _events.Add("unlocked " + args.AchievementId);

        // One request yields both the info and the progress callbacks on the same update.
        Assert.True(_achievements.RequestAchievementsInfo(user));
        _main.Update();
        Assert.Equal(new[] { "info True", "progress True" }, _events);
        Assert.Equal(3, _achievements.GetAchievementsCount());
        var info = _achievements.GetAchievementInfo(rainyDay);
        Assert.Equal("Rainy Day", info.UnlockedName);
        Assert.Equal("Watch the rain for a whole day.", info.LockedDescription);
        Assert.Equal(1, info.MaxProgress);
        // Compared to three decimal places.
        Assert.Equal(23.8, info.GlobalPrecent, 3);
        // The icon is absent until its fetch completes.
        Assert.Null(info.UnlockedIcon);
        Assert.False(_achievements.GetAchievementProgress(user, rainyDay).IsUnlocked);

        // The icon's fetch was queued when the info was read; its callback comes with this update.
        _main.Update();
        Assert.Equal(32u, _achievements.GetAchievementInfo(rainyDay).UnlockedIcon.Width);

        Assert.True(_achievements.UnlockAchievement(user, rainyDay));
        _main.Update();
        // The unlock callback carries the id and arrives on the update.
        Assert.Equal("unlocked ACH_RAINY_DAY", _events[^1]);
        var progress = _achievements.GetAchievementProgress(user, rainyDay);
        Assert.True(progress.IsUnlocked);
        // The unlock time is UTC, within a minute of the test's clock.
        Assert.InRange(progress.UnlockTime, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));

        _events.Clear();
        Assert.True(_achievements.LockAchievement(user, rainyDay));
        _main.Update();
        // Locking raises no callback; only the progress shows the change.
        Assert.Empty(_events);
        Assert.False(_achievements.GetAchievementProgress(user, rainyDay).IsUnlocked);
    }

    [Theory]
    [InlineData("schinese", SystemLanguage.ChineseSimplified)]
    [InlineData("latam", SystemLanguage.LatinAmericanSpanish)]
    [InlineData("English", SystemLanguage.Unknown)]
    [InlineData(null, SystemLanguage.Unknown)]
    public void SteamLanguageNamesMapToSystemLanguages(string steamName, SystemLanguage expected)
    {
        // Known Steam names map to their languages; a capitalised "English" and null both give
        // Unknown.
        Assert.Equal(expected, SystemLanguageUtilities.ToSystemLanguage(steamName));
    }
}
