using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
                    // Statics go back to default (TSingleton's m_Instance has no initializer), then the type initializer sets the others again.
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                        {
                            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                        }
                    }
                    if (t.TypeInitializer != null)
                    {
                        RunTypeInitializer(t);
                    }
                }
            }
        }

        // TypeInitializer.Invoke does nothing once the type is initialized; a direct call runs it again.
        private static void RunTypeInitializer(Type type)
        {
            DynamicMethod method = new DynamicMethod("RunTypeInitializer", null, Type.EmptyTypes, type, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            method.Invoke(null, null);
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

        private static FieldInfo FindField(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }
            throw new ArgumentException(owner.GetType().Name + " has no field " + name);
        }

        /// <summary>A private or serialized field of a game object, read as a person would see it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)FindField(owner, name).GetValue(owner);
        }

        /// <summary>A serialized field set as the prefab would set it.</summary>
        public static void SetField(object owner, string name, object value)
        {
            FindField(owner, name).SetValue(owner, value);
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

        /// <summary>
        /// A contact the physics engine would report between target's object and other: OnTriggerEnter2D with other's
        /// Collider2D when target's collider is a trigger, else OnCollisionEnter2D with a Collision2D from other.
        /// </summary>
        public static void Contact(Component target, GameObject other)
        {
            Collider2D own = target.GetComponent<Collider2D>();
            bool trigger = own != null && own.isTrigger;
            object arg = trigger ? (object)other.GetComponent<Collider2D>() : new Collision2D(other);
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    method.Invoke(target, new object[] { arg });
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no " + message);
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
