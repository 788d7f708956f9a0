using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a fresh engine stand-in, a fresh data folder, the shipped config and a new game's save values.
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataDir;

        protected GameTest()
        {
            Host.Reset();
            Host.Quiet = true;
            dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            Application.persistentDataPath = dataDir;
            ItemLoadXMLTimer.Load("cookingTime");
            ItemLoadXMLStep.Load("stepIngredients");
            ItemLoadXMLMarketing.Load("marketingVars");
            SaveLoadManager.Load();
        }

        public void Dispose()
        {
            Host.Reset();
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

        protected static void AssertNoErrors()
        {
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }
    }
}
