// Stand-in for the Steam client and its Steamworks API: Steam is not here. Its state is read at
// Init from steam_state.json beside the program, and its answers are queued and handed to the live
// callbacks by RunCallbacks, as Steam does. Only the members that the project's files call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static SteamState State;

        private static readonly Queue<Action> _queue = new Queue<Action>();

        /// <summary>
        /// False when there is no state file, as when Steam is not running.
        /// </summary>
        public static bool Init()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "steam_state.json");
            if (!File.Exists(path))
            {
                return false;
            }

            State = JsonSerializer.Deserialize<SteamState>(File.ReadAllText(path));
            _queue.Clear();
            SteamUtils.ClearImages();
            State.AvatarHandle = SteamUtils.AddImage(State.AvatarSize);
            return true;
        }

        /// <summary>
        /// Hands out what was queued before the call; what they queue in turn waits for the next.
        /// </summary>
        public static void RunCallbacks()
        {
            for (int count = _queue.Count; count > 0; count--)
            {
                _queue.Dequeue()();
            }
        }

        public static void Shutdown()
        {
            _queue.Clear();
            State = null;
        }

        internal static void Post(Action answer)
        {
            _queue.Enqueue(answer);
        }

        internal static void Post<T>(T data)
        {
            Post(() => Callback<T>.Dispatch(data));
        }
    }

    public sealed class Callback<T>
    {
        private static readonly List<Callback<T>> _live = new List<Callback<T>>();

        private readonly Action<T> _func;

        private Callback(Action<T> func)
        {
            _func = func;
        }

        public static Callback<T> Create(Action<T> func)
        {
            var callback = new Callback<T>(func);
            _live.Add(callback);
            return callback;
        }

        public void Dispose()
        {
            _live.Remove(this);
        }

        internal static void Dispatch(T data)
        {
            foreach (var callback in _live.ToArray())
            {
                callback._func(data);
            }
        }
    }

    internal sealed class SteamState
    {
        public uint AppId { get; set; }
        public ulong SteamId { get; set; }
        public string PersonaName { get; set; }
        public uint AvatarSize { get; set; }
        public List<SteamAchievement> Achievements { get; set; }
        public Dictionary<string, float> Stats { get; set; }

        internal int AvatarHandle;
        /// <summary>
        /// Unlocked since the last StoreStats.
        /// </summary>
        internal readonly HashSet<string> Unlocked = new HashSet<string>();
    }

    internal sealed class SteamAchievement
    {
        public string ApiName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MinProgress { get; set; }
        public int MaxProgress { get; set; }
        public float GlobalPercent { get; set; }
        public uint IconSize { get; set; }
        public bool Achieved { get; set; }
        /// <summary>
        /// Seconds since 1970, UTC.
        /// </summary>
        public uint UnlockTime { get; set; }

        internal bool IconRequested;
        internal int IconHandle;
    }
}
