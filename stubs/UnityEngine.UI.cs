// A plain stand-in for the Unity engine's UI, not the engine itself: only the members that src/ and
// the console player call.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        /// <summary>What a click calls, as the scene sets it.</summary>
        public Action onClick;
    }
}
