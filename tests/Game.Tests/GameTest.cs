using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the example host as a first run: an empty PlayerPrefs file, a seeded
    /// random, and scene 0.
    /// </summary>
    public abstract class GameTest
    {
        readonly StringWriter log = new StringWriter();

        protected GameTest()
        {
            Console.SetOut(log);
            UnityEngine.Random.InitState(7);
            NewRun(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        }

        static void NewRun(string prefsFile)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
            Host.Start();
        }

        /// <summary>
        /// Starts the program again on the saved file; the state in memory is first reset to
        /// the defaults, so what comes back was read from the file.
        /// </summary>
        protected static void Restart()
        {
            string saved = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", saved + ".empty");
            GameManager.InitGameManager();
            PlayerManager.InitPlayerManager();
            NewRun(saved);
        }

        protected string Log => log.ToString();

        protected static void Run(params string[] commands) => Array.ForEach(commands, Host.Run);

        /// <summary>The `show` lines, without their indentation.</summary>
        protected string[] Shown()
        {
            int start = log.GetStringBuilder().Length;
            Host.Run("show");
            return log.ToString().Substring(start).Split('\n').Select(l => l.Trim()).ToArray();
        }

        /// <summary>The `show` line of the first object of that name.</summary>
        protected string Show(string name) => Shown().First(l => l == name || l.StartsWith(name + " "));

        protected static void Complete(params byte[] levels)
        {
            var completed = GameManager.COMPLETEDLEVELS;
            foreach (byte level in levels)
                completed[level] = 1;
            GameManager.COMPLETEDLEVELS = completed;
        }

        protected static void Unlock(byte skill)
        {
            var skills = PlayerManager.PLAYERUNLOCKEDSKILLS;
            skills[skill] = 1;
            PlayerManager.PLAYERUNLOCKEDSKILLS = skills;
        }

        protected static void Own(params byte[] upgrades)
        {
            var owned = PlayerManager.PLAYERUPGRADES;
            foreach (byte upgrade in upgrades)
                owned[upgrade] = 1;
            PlayerManager.PLAYERUPGRADES = owned;
        }
    }
}
