using UnityEngine;

namespace Colorful
{
    /// <summary>
    /// Specifies a minimum value for a float shader property.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The minimum allowed value for the associated property.
        /// </summary>
        public readonly float Min;

        /// <summary>
        /// Attribute used to make a float or int variable in a script be restricted to a specific minimum value.
        /// </summary>
        /// <param name="min">The minimum allowed value.</param>
        public MinAttribute(float min)
        {
            // Only stores the bound. Nothing here clamps values.
            Min = min;
        }
    }
}
