// The engine's part: calls the project's scripts as Unity would, then runs one part.
// example storyline [COMPLETED...] | promo [BASEURL] | steam [ACHIEVEMENT...] [STAT=DELTA...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CrossPromo;
using Obvovo.UnivarsalPlatform;
using Obvovo.UnivarsalPlatform.Achievements;
using Obvovo.UnivarsalPlatform.Stats;
using Obvovo.UnivarsalPlatform.UserProfiles;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Example
{
    /// <summary>
    /// Each part returns the process exit code: 0 when it ran, 1 when Steam could not start, and 2
    /// for a usage error. Serialized private fields are set and read through reflection, the way
    /// the inspector would fill them.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// These assemblies are loaded by their simple names through Assembly.Load. Because the
        /// list is built in full before anything runs, a name that cannot be resolved throws before
        /// any method has been invoked.
        /// </summary>
        private static readonly string[] ProjectAssemblies = { "ObvovoUnivarsalPlatformSteam", "CrossPromo", "Game", "BelroTorCozy" };

        /// <summary>
        /// The order in which Unity runs the load types.
        /// </summary>
        private static readonly RuntimeInitializeLoadType[] LoadOrder =
        {
            RuntimeInitializeLoadType.SubsystemRegistration,
            RuntimeInitializeLoadType.AfterAssembliesLoaded,
            RuntimeInitializeLoadType.BeforeSplashScreen,
            RuntimeInitializeLoadType.BeforeSceneLoad,
            RuntimeInitializeLoadType.AfterSceneLoad,
        };

        /// <summary>
        /// Used when no base URL follows promo; the promo server stub only answers it when it is
        /// started on port 5080.
        /// </summary>
        public const string DefaultPromoBaseUrl = "http://127.0.0.1:5080/api/promo/";

        public static int Main(string[] args)
        {
            // The load-time methods run before any part starts, so whatever they register in
            // MainProvider and SubSustemProvider is in place by the time RunSteam asks for it.
            RunRuntimeInitializeMethods();
            // No argument gives null, and an unknown one matches no case; both print the usage and
            // return 2.
            switch (args.FirstOrDefault())
            {
                case "storyline": return RunStoryline(args.Skip(1));
                case "promo": return RunPromo(args.Length > 1 ? args[1] : DefaultPromoBaseUrl);
                case "steam": return RunSteam(args.Skip(1).ToArray());
            }
            Console.WriteLine("usage: example storyline [COMPLETED...] | promo [BASEURL] | steam [ACHIEVEMENT...] [STAT=DELTA...]");
            return 2;
        }

        /// <summary>
        /// Runs every [RuntimeInitializeOnLoadMethod] method of the project's assemblies, by load type
        /// in Unity's order, and gives back the methods it ran.
        /// </summary>
        public static List<MethodInfo> RunRuntimeInitializeMethods()
        {
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            // Static methods of every visibility are scanned in each type of each assembly.
            // OrderBy is stable, so methods with the same load type keep the order in which
            // reflection listed them. A load type missing from LoadOrder gets index -1 and sorts
            // first.
            var methods = ProjectAssemblies.Select(Assembly.Load)
                .SelectMany(assembly => assembly.GetTypes())
                .SelectMany(type => type.GetMethods(statics))
                .Select(method => (method, attribute: method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(found => found.attribute != null)
                .OrderBy(found => Array.IndexOf(LoadOrder, found.attribute.loadType))
                .Select(found => found.method)
                .ToList();
            foreach (var method in methods)
            {
                // Each method is invoked with no instance and no arguments, so it has to be static
                // and parameterless. An exception thrown inside it surfaces as a
                // TargetInvocationException.
                method.Invoke(null, null);
            }
            return methods;
        }

        private static int RunStoryline(IEnumerable<string> completedNames)
        {
            // Each name has to match a StoryLineType member exactly, because Enum.Parse is
            // case-sensitive here. Any other name throws before SetProcess is called.
            var completed = completedNames.Select(name => Enum.Parse<StoryLineType>(name)).ToList();
            var chosen = StoryLineType.NULL;
            // The main thread waits on this event, and only the second callback sets it, so
            // RunStoryline returns only after the chosen storyline has been printed.
            using var finished = new ManualResetEventSlim();
            // chosen is a captured local: the first callback writes it and the second one reads
            // it.
            ThreadProcess.SetProcess(() =>
            {
                chosen = StorylineManager.ChooseNewStoryline(completed);
                return true;
            }, () =>
            {
                Console.WriteLine("Next storyline: " + chosen);
                finished.Set();
            });
            finished.Wait();
            return 0;
        }

        /// <summary>
        /// The PromoPanel prefab: its image is a button too, and the second button has a text.
        /// </summary>
        public static PromoPanel BuildPromoPanelPrefab()
        {
            // Each serialized field of PromoPanel is filled by name. The button's text is a child
            // of the button, while the image, the button and the promo text are children of the
            // panel.
            var panel = new GameObject("PromoPanel").AddComponent<PromoPanel>();
            var image = AddChild(panel.gameObject, "Image").AddComponent<Image>();
            var button = AddChild(panel.gameObject, "Button").AddComponent<Button>();
            SetField(panel, "promoImage", image);
            SetField(panel, "promoImageButton", image.gameObject.AddComponent<Button>());
            SetField(panel, "promoText", AddChild(panel.gameObject, "PromoText").AddComponent<TextMeshProUGUI>());
            SetField(panel, "promoButton", button);
            SetField(panel, "buttonText", AddChild(button.gameObject, "ButtonText").AddComponent<TextMeshProUGUI>());
            return panel;
        }

        /// <summary>
        /// Loads the scene of ExamplePromoActivator and calls its Start; gives back the container
        /// that a shown promo panel goes into.
        /// </summary>
        public static RectTransform StartPromo(string baseUrl)
        {
            // Only the base URL comes from the caller; the Warning debug level and the test delay
            // of 0 are fixed here.
            var settings = new CrossPromoSettings
            {
                ConnectionSettings = new PromoConnectionSettings { BaseUrl = baseUrl },
                DebugLevel = PromoDebugLevel.Warning,
                TestSettings = new PromoTestSettings { TestCheckPromoDelayInTicks = 0 },
            };
            var container = new GameObject("PromoContainer").AddComponent<RectTransform>();
            var activator = new GameObject("PromoActivator").AddComponent<ExamplePromoActivator>();
            SetField(activator, "crossPromoSettings", settings);
            SetField(activator, "promoPanelPrefab", BuildPromoPanelPrefab());
            SetField(activator, "promoContainer", container);
            // Start is non-public, because Unity calls it by name, so it is found with NonPublic.
            // RunPromo reads the container as soon as this returns, so it only sees a panel that
            // was placed during the call itself.
            typeof(ExamplePromoActivator).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activator, null);
            return container;
        }

        private static int RunPromo(string baseUrl)
        {
            var container = StartPromo(baseUrl);
            var cached = new PromoSaveLoad().LoadPromoData();
            Console.WriteLine(cached == null ? "No promo cached." : $"Cached promo {cached.PromoId} for the next start.");
            // Only the first child is inspected below; when there is none, there is nothing to
            // print or click.
            if (container.childCount == 0)
            {
                Console.WriteLine("No promo panel shown.");
                return 0;
            }

            var panel = container.GetChild(0).GetComponent<PromoPanel>();
            var sprite = GetField<Image>(panel, "promoImage").sprite;
            Console.WriteLine("Promo text: " + GetField<TextMeshProUGUI>(panel, "promoText").text);
            Console.WriteLine("Button text: " + GetField<TextMeshProUGUI>(panel, "buttonText").text);
            Console.WriteLine($"Image: {sprite.rect.width}x{sprite.rect.height}");
            Console.WriteLine("The player clicks the button.");
            // Invoking onClick runs whatever listeners the button has, as a real click would.
            GetField<Button>(panel, "promoButton").onClick.Invoke();
            return 0;
        }

        private static int RunSteam(string[] args)
        {
            // Arguments that contain '=' are stat deltas, and the rest are achievement API names.
            // For example, "kills=2" splits into "kills" and "2"; with a second '=', the parts
            // after index 1 are ignored.
            var achievementNames = args.Where(arg => !arg.Contains('=')).ToList();
            var deltas = args.Where(arg => arg.Contains('=')).Select(arg => arg.Split('=')).ToList();

            // The platform comes from whichever factory a load-time method registered in
            // MainProvider.
            var main = MainProvider.Create();
            if (!main.Initialize())
            {
                Console.WriteLine("Steam is not running.");
                return 1;
            }
            // The subsystems are fetched by interface through the getters registered in
            // SubSustemProvider, not through Steam_Main's properties, so this part uses only the
            // platform-neutral API.
            var profiles = SubSustemProvider.Get<ILocalUserProfiles>(main);
            var stats = SubSustemProvider.Get<IStats>(main);
            var achievements = SubSustemProvider.Get<IAchievements>(main);

            var user = profiles.GetPrimaryLocalUserId();
            // The answer to this request is not waited for; the profile is read on the next line
            // from what the profile subsystem holds at that moment.
            profiles.RequestUserInfo(user);
            var info = profiles.GetUserProfileInfo(user);
            var avatar = info.GetIcon(ImageSize.Medium);
            Console.WriteLine($"User: {info.DisplayName}, account {info.AccountId}, avatar {avatar.Width}x{avatar.Height}");

            // The handlers are attached before the requests are made, and they set these flags
            // while main.Update hands out the platform's answers. The loop runs until both the
            // progress event and the stats event have come.
            bool achievementsReceived = false, statsReceived = false;
            achievements.AchievementsProgressReceived += (received) => achievementsReceived = true;
            stats.StatsReceived += (received) => statsReceived = true;
            achievements.RequestAchievementsInfo(user);
            stats.RequestStats(user);
            while (!achievementsReceived || !statsReceived)
            {
                main.Update();
            }
            // The icons are fetched once the achievements are known, and come a frame later.
            main.Update();
            PrintAchievementsAndStats(achievements, stats, user, deltas);

            // These handlers are attached before the unlocks and stat changes, so the answers that
            // the following main.Update delivers are printed.
            achievements.AchievementUnlocked += (unlocked) => Console.WriteLine($"Event: {unlocked.AchievementId} unlocked, success {unlocked.Result.IsSuccess}");
            stats.StatsStoreded += (stored) => Console.WriteLine($"Event: stats stored, success {stored.Result.IsSuccess}");
            foreach (var name in achievementNames)
            {
                // The printed bool is what UnlockAchievement returned at once; the outcome comes
                // later through AchievementUnlocked.
                Console.WriteLine($"Unlock {name}: {achievements.UnlockAchievement(user, new AchievementId(name))}");
            }
            foreach (var delta in deltas)
            {
                // delta[1] is read by float.Parse in the current culture, and a value that does
                // not parse throws.
                Console.WriteLine($"Add {delta[1]} to {delta[0]}: {stats.AddStatValue(user, new StatId(delta[0]), float.Parse(delta[1]))}");
            }
            // One more Update lets the platform deliver the answers to the unlocks and stat
            // changes before everything is printed again.
            main.Update();
            PrintAchievementsAndStats(achievements, stats, user, deltas);

            // Shutdown stops the subsystems and then Steam, and nothing is read after it.
            main.Shutdown();
            return 0;
        }

        /// <summary>
        /// Prints each achievement that GetAchievementsInfo gives, with this user's progress, and
        /// then the value of each stat named in the deltas. Only those stats are printed, since
        /// IStats offers no way to list them.
        /// </summary>
        private static void PrintAchievementsAndStats(IAchievements achievements, IStats stats, ILocalUserId user, List<string[]> deltas)
        {
            foreach (var achievement in achievements.GetAchievementsInfo())
            {
                var progress = achievements.GetAchievementProgress(user, achievement.Id);
                // A null UnlockedIcon is printed as not fetched.
                var icon = achievement.UnlockedIcon == null ? "not fetched" : $"{achievement.UnlockedIcon.Width}x{achievement.UnlockedIcon.Height}";
                var unlocked = progress.IsUnlocked ? $"unlocked {progress.UnlockTime:u}" : "locked";
                // GlobalPrecent is printed with at most one decimal, so 12.345 shows as 12.3.
                Console.WriteLine($"{achievement.Id}: {achievement.UnlockedName} - {achievement.UnlockedDescription} [{achievement.MinProgress}..{achievement.MaxProgress}], {achievement.GlobalPrecent:0.#}% of players, icon {icon}, {unlocked}");
            }
            foreach (var delta in deltas)
            {
                Console.WriteLine($"{delta[0]} = {stats.GetStatValue(user, new StatId(delta[0]))}");
            }
        }

        /// <summary>
        /// Parents a new object under the given one, so that the panel's hierarchy has the shape of
        /// a prefab.
        /// </summary>
        private static GameObject AddChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// Serialized fields, as Unity's loader and inspector reach them.
        /// </summary>
        private static FieldInfo Field(object target, string name)
        {
            // Only non-public instance fields are looked up, by name, on the target's runtime
            // type. If the name is not found, this gives null, and the SetValue or GetValue call
            // that follows then throws.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        private static void SetField(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        public static T GetField<T>(object target, string name)
        {
            // The cast throws when the field holds something other than a T; a null value comes
            // back as null for a reference type.
            return (T)Field(target, name).GetValue(target);
        }
    }
}
