/*
 * Looks up a component of type T on the object reached by a path below a root, logging a warning
 * and returning null when the root, the object or the component is missing.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Finds a component on an object by its path below a root.
    /// </summary>
    public static class UIFinder
    {
        public static T Find<T>(Transform root, string path) where T : Component
        {
            if (root == null)
            {
                Log.w("UIFinder: no root to find " + path + " in");
                return null;
            }

            // A null or empty path means the root itself, so Find<T>(root, "") checks the root's
            // own components.
            Transform target = string.IsNullOrEmpty(path) ? root : root.Find(path);
            if (target == null)
            {
                Log.w("UIFinder: no " + path + " under " + root.name);
                return null;
            }

            T component = target.GetComponent<T>();
            if (component == null)
            {
                Log.w("UIFinder: " + root.name + "/" + path + " has no " + typeof(T).Name);
            }
            return component;
        }
    }
}
