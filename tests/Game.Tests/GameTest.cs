using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a fresh engine stand-in, a fresh data folder, the shipped config and a new game's save values.
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataDir;

        /// <summary>
        /// Config is loaded before the save, and persistentDataPath is pointed at the new empty
        /// folder first, so every test starts from a new game's save.
        /// </summary>
        protected GameTest()
        {
            Host.Reset();
            Host.Quiet = true;
            Host.BuildScene = null;                             // a scene hook of an earlier test builds nothing here
            // A fixed seed makes random spawns repeat from run to run.
            UnityEngine.Random.InitState(1);
            ResetGameStatics();
            Social.ResetStandIn();
            Facebook.Unity.FB.ResetStandIn();
            Firebase.Analytics.FirebaseAnalytics.events.Clear();
            Assets.SimpleAndroidNotifications.NotificationManager.scheduled.Clear();
            Assets.SimpleAndroidNotifications.NotificationManager.cancelled.Clear();
            UnityEngine.Purchasing.StandardPurchasingModule.approveNextPurchase = false;
            dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            Application.persistentDataPath = dataDir;
            ItemLoadXMLTimer.Load("cookingTime");
            ItemLoadXMLStep.Load("stepIngredients");
            ItemLoadXMLMarketing.Load("marketingVars");
            SaveLoadManager.Load();
        }

        // The game keeps its state in statics (VarManager and the managers): each test starts from their first values,
        // as a fresh process would (arrays and lists are copied, so a test's changes don't reach the next one).
        static readonly List<(FieldInfo field, object value)> firstValues = new List<(FieldInfo, object)>();

        /// <summary>
        /// This runs once, before any test instance exists, so the values captured are the statics
        /// as first initialised.
        /// </summary>
        static GameTest()
        {
            foreach (Type t in typeof(VarManager).Assembly.GetTypes())
            {
                // Open generic types are skipped because their static fields cannot be read.
                if (t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Const and readonly fields are skipped because they are never changed by
                    // tests and cannot be set again this way.
                    if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add((f, f.GetValue(null)));
                }
            }
        }

        static void ResetGameStatics()
        {
            foreach (var (field, value) in firstValues)
            {
                object copy = value;
                // The copy is shallow: a new array or list, but the same element objects.
                if (value is Array a) copy = a.Clone();
                else if (value is IList && value.GetType().IsGenericType) copy = Activator.CreateInstance(value.GetType(), value);
                field.SetValue(null, copy);
            }
        }

        public void Dispose()
        {
            Host.Reset();
            // A folder that cannot be deleted is left behind rather than failing the test. Other
            // exceptions still propagate.
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }

        protected static GameObject Make(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            return go;
        }

        protected static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            go.transform.SetParent(parent.transform);
            return go;
        }

        // The Main scene's GameManager as the player makes it: MainManager (with `more` components) keeping the loading and
        // cloud canvases and the HUD (VarManager's buttons) for every scene, the boot being over (no Start).
        protected static MainManager GameManager(params Type[] more)
        {
            GameObject manager = new GameObject("GameManager");
            // Components are added while inactive, so their Awake runs only at SetActive(true),
            // after the fields below are set.
            manager.SetActive(false);
            foreach (Type t in more) manager.AddComponent(t);
            MainManager main = manager.AddComponent<MainManager>();
            // MainManager is disabled so its Start never runs; the boot is treated as over.
            main.enabled = false;
            main.popLoadCanvas = Make("CanvasLoad", typeof(Canvas)).GetComponent<Canvas>();
            main.popNoriCanvas = Make("CanvasNori", typeof(Canvas)).GetComponent<Canvas>();
            Program.BuildHud(main);
            manager.SetActive(true);
            return main;
        }

        protected static void AssertNoErrors()
        {
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }
    }
}
