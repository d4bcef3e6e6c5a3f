// Stand-in for the Unity editor's game view: its size is the screen's.
using UnityEngine;

namespace UnityEditor
{
    internal class GameView
    {
        static Vector2 GetSizeOfMainGameView()
        {
            return new Vector2(Screen.width, Screen.height);
        }
    }
}
