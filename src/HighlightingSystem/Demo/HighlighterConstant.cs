/*
 * Obsolete component with no behavior that stores a see-through flag and a color.
 */
using UnityEngine;
using System;

namespace HighlightingSystem.Demo
{
    [Obsolete]
    public class HighlighterConstant : MonoBehaviour
    {

        public bool seeThrough = true;
        public Color color = Color.cyan;

    }
}
