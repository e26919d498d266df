using System;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// The key modifier used in the <see cref="KeyGestures"/> similar as <see cref="System.Windows.Input.ModifierKeys"/>
    /// </summary>
    [Flags]
    public enum KeyModifier
    {
        /// <summary>
        /// No modifiers
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// Pressing the ALT key
        /// </summary>
        Alt = 0x0001,
        /// <summary>
        /// Pressing the CTRL key
        /// </summary>
        Ctrl = 0x0002,
        /// <summary>
        /// Pressing the SHIFT key
        /// </summary>
        Shift = 0x0004,
        /// <summary>
        /// Pressing the WINDOWS key
        /// </summary>
        Win = 0x0008,
        /// <summary>
        /// NoRepeat key
        /// </summary>
        NoRepeat = 0x4000
    }
}
