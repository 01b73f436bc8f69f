// A plain stand-in for Unity's UI and SceneManagement modules, not Unity itself: only what src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Func<GameObject[]>> scenes = new Dictionary<string, Func<GameObject[]>>();
        static Scene active;

        public static void Register(string name, Func<GameObject[]> build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.all.ToArray())
            {
                Object.Destroy(go);
            }
            active.name = sceneName;
            foreach (GameObject go in scenes[sceneName]())
            {
                Engine.Activate(go);
            }
        }
    }
}
