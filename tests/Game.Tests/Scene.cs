using System;
using System.IO;
using UnityEngine;
using UnityStandIn;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh engine and an empty persistent-data folder for each test.</summary>
    public abstract class Scene : IDisposable
    {
        protected readonly string DataPath;

        protected Scene()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            Engine.Reset("StartUp");
        }

        /// <summary>Adds a component on a new object named after it, as the scene would hold it.</summary>
        protected static T Add<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        /// <summary>A StartUp object as the start builds it, with the tables StartUp.json holds for it.</summary>
        protected static T FromStart<T>() where T : Component
        {
            return (T)Program.AddSceneObject(typeof(T));
        }

        /// <summary>The StartUp scene's PopupManager with its popup prefabs, and the SoundManager that plays the popup sound.</summary>
        protected static void Popups()
        {
            FromStart<SoundManager>();
            FromStart<NorraLio.Popup.PopupManager>();
        }

        /// <summary>Sets an inspector field that the scene would have filled.</summary>
        protected static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new ArgumentException(field);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
