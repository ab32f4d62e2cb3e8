/*
 * Sine ease-in-out: lerp 0 gives start, 0.5 gives start plus change/2, and 1 gives start plus
 * change.
 */
using UnityEngine;

namespace DalriRo.ProgressBar
{
    public static class Utils
    {
        public static float EaseSinInOut(float lerp, float start, float change)
        {
            return -change / 2 * (Mathf.Cos(Mathf.PI * lerp) - 1) + start;  // Ease in out sin
        }
    }
}
