// Stand-in for the Unity engine's SceneManagement and Rendering, Unity UI and TextMeshPro: the members that the game's scripts use.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // A load takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Engine.loading = Array.FindIndex(Engine.scenes, s => s.name == sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.loaded].name, buildIndex = Engine.loaded };
    }
}

namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        public enum StopBehavior
        {
            StopImmediate
        }

        static volatile bool finished;

        public static bool isFinished { get => finished; internal set => finished = value; }

        public static void Stop(StopBehavior stopBehavior) => finished = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
