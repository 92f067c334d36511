// Stands in for the editor's game view: the size of the main game view, which Screenshot reads by reflection.
using UnityEngine;

namespace UnityEditor
{
    internal class GameView
    {
        private static Vector2 GetSizeOfMainGameView()
        {
            return new Vector2(Screen.width, Screen.height);
        }
    }
}
