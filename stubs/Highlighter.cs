// Working replacement for HighlightingSystem.Highlighter, an asset script that outlines an object:
// Hover keeps the colour and the frame it was asked for; the highlight lasts that frame.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public Color hoverColor;
        public int hoverFrame = -1;
        public bool hovered => hoverFrame == Time.frameCount;

        public void Hover(Color color)
        {
            hoverColor = color;
            hoverFrame = Time.frameCount;
        }
    }
}
