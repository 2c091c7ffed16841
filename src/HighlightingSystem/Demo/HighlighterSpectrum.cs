/*
 * Obsolete component with no behavior that stores a see-through flag, a random flag and a
 * velocity.
 */
using UnityEngine;
using System;

namespace HighlightingSystem.Demo
{
    [Obsolete]
    public class HighlighterSpectrum : MonoBehaviour
    {

        public bool seeThrough = true;
        public bool random = true;
        public float velocity = 0.13f;

    }
}
