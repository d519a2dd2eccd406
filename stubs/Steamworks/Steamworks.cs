// Stand-in for Steamworks (Facepunch.Steamworks): the calls SaveManager makes. A platform service:
// Init succeeds; achievements and stats are kept here (readable by tests) and printed one line each.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        public static void Init(uint appid, bool asyncCallbacks = true) { }
        public static void RunCallbacks() { }
        public static void Shutdown() { }
    }

    public static class SteamUserStats
    {
        // Stand-in only: what the game set, for tests to read.
        public static readonly Dictionary<string, int> Stats = new Dictionary<string, int>();
        public static readonly List<string> Achievements = new List<string>();

        public static bool AddStat(string name, int amount = 1)
        {
            Stats.TryGetValue(name, out int v);
            Stats[name] = v + amount;
            Console.WriteLine($"Stat {name} += {amount}");
            return true;
        }
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        private readonly string id;
        public Achievement(string name) { id = name; }

        public bool Trigger(bool apply = true)
        {
            if (!SteamUserStats.Achievements.Contains(id)) SteamUserStats.Achievements.Add(id);
            Console.WriteLine($"Achievement unlocked: {id}");
            return true;
        }
    }
}
