using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HedgehogTeam.EasyTouch;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaTia.Tests
{
    /// <summary>
    /// Starts the game as the example does (the GameMgr object, then frames), each run with its own
    /// persistent folder, and resets the engine stand-in, the singletons and the static caches between
    /// two starts.
    /// </summary>
    public class GameRunner : IDisposable
    {
        public const float FRAME = 1f / 60f;

        public string persistentPath { get; private set; }

        public GameRunner(string persistentPath = null)
        {
            this.persistentPath = persistentPath ?? Path.Combine(Path.GetTempPath(), "ballblocks-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.persistentPath);
            Start();
        }

        /// <summary>Quits as the player does and starts the game again on the same save.</summary>
        public void Restart()
        {
            Engine.Quit();
            Start();
        }

        private void Start()
        {
            ResetWorld();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistentPath);
            new GameObject("GameMgr").AddComponent<GameMgr>();
            RunUntil(() => Panel<HomePanel>(UIID.HomePanel) != null, 10f);
        }

        public static void ResetWorld()
        {
            Engine.ResetAll();
            Environment.SetEnvironmentVariable("GAME_ADS", null);
            ClearStaticEvents(typeof(EasyTouch));
            HashSet<Type> done = new HashSet<Type>();
            foreach (Type type in typeof(GameMgr).Assembly.GetTypes())
            {
                for (Type t = type; t != null && t.Assembly == typeof(GameMgr).Assembly; t = t.BaseType)
                {
                    if (t.ContainsGenericParameters || !done.Add(t))
                    {
                        continue;
                    }
                    if (t.TypeInitializer != null)
                    {
                        t.TypeInitializer.Invoke(null, null);
                    }
                }
            }
        }

        private static void ClearStaticEvents(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                Engine.RunFrame(FRAME);
            }
        }

        public void Seconds(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FRAME));
        }

        /// <summary>Runs frames until the condition holds; fails after maxSeconds of game time.</summary>
        public void RunUntil(Func<bool> condition, float maxSeconds = 10f)
        {
            int frames = (int)(maxSeconds / FRAME);
            for (int i = 0; i < frames; ++i)
            {
                if (condition())
                {
                    return;
                }
                Engine.RunFrame(FRAME);
            }
            Assert.True(condition(), "condition not reached in " + maxSeconds + " s");
        }

        public T Panel<T>(UIID id) where T : AbstractPanel
        {
            AbstractPanel panel = UIMgr.S.FindPanel(id);
            return panel == null ? null : panel as T;
        }

        /// <summary>A private or serialized field of a game object, read as a person would see it.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new ArgumentException(owner.GetType().Name + " has no field " + name);
        }

        /// <summary>A person's click on a button, followed by one frame.</summary>
        public void Click(Button button)
        {
            Assert.NotNull(button);
            button.onClick.Invoke();
            Frames(1);
        }

        public void Click(object owner, string buttonField)
        {
            Click(Field<Button>(owner, buttonField));
        }

        public void Back()
        {
            Device.PressKey(KeyCode.Escape);
            Frames(1);
        }

        public void Dispose()
        {
            Engine.Quit();
            ResetWorld();
            try
            {
                Directory.Delete(persistentPath, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
