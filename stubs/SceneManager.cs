// Stand-in for Unity's scene loading and UI button, written from what the game's scripts and
// the start call. It is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame a scene of those that the host registered.
        public static void LoadScene(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                Engine.Print("error: scene '" + sceneName + "' is not in the build's list");
                return;
            }
            Engine.Print("LoadScene " + sceneName);
            Engine.s_NextScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            readonly List<Action> m_Calls = new();

            public void AddListener(Action call) => m_Calls.Add(call);
            public void Invoke() => m_Calls.ForEach(call => call());
        }
    }
}
