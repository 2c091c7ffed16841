/*
 * Obsolete component with no behavior that stores a see-through flag, two flashing colors, a delay
 * and a frequency.
 */
using UnityEngine;
using System;

namespace HighlightingSystem.Demo
{
    [Obsolete]
    public class HighlighterFlashing : MonoBehaviour
    {

        public bool seeThrough = true;
        public Color flashingStartColor = Color.blue;
        public Color flashingEndColor = Color.cyan;
        public float flashingDelay = 2.5f;
        public float flashingFrequency = 2f;

    }
}
