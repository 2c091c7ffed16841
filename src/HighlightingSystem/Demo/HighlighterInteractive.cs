/*
 * Obsolete component with no behavior that only stores a see-through flag.
 */
using UnityEngine;
using System;

namespace HighlightingSystem.Demo
{
    [Obsolete]
    public class HighlighterInteractive : MonoBehaviour
    {

        public bool seeThrough = true;

    }
}
