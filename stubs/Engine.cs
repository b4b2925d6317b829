// A plain stand-in for the Unity engine's frame, not the engine itself: the console player and the
// tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds a scene's objects by its name; handed in by the program, as scenes are not written.</summary>
        public static Func<string, List<GameObject>> BuildScene;

        public static List<GameObject> Objects { get; private set; } = new List<GameObject>();

        internal static string ActiveScene;
        internal static string PendingScene;

        /// <summary>The old scene's objects are gone and the new scene's are built, not yet started.</summary>
        public static void Load(string scene)
        {
            PendingScene = null;
            ActiveScene = scene;
            Objects = BuildScene(scene);
        }

        /// <summary>
        /// One frame: Start once on each new behaviour of an active object, then Update on all of them; a
        /// scene loaded during the frame takes effect at its end.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.fixedTime += deltaTime;
            List<MonoBehaviour> behaviours = Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            if (PendingScene != null)
            {
                Load(PendingScene);
            }
        }

        /// <summary>Clicks the shown button of that name; false where none is shown.</summary>
        public static bool Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null)
            {
                return false;
            }
            try
            {
                button.onClick();
            }
            catch (Exception e)
            {
                MonoBehaviour.print(e);
            }
            return true;
        }

        // Start and Update may be private, as Unity allows; what they throw is logged and the game goes on.
        static void Call(MonoBehaviour behaviour, string message)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                MonoBehaviour.print(e.InnerException);
            }
        }
    }
}
