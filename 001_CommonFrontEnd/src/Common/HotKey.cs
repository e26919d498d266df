using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// A keyboard shortcut of the program: pressed with its modifiers in any of its windows (the
    /// main window, the order windows), it runs its action.
    /// </summary>
    public class HotKey
    {
        private static readonly List<HotKey> Registered = new List<HotKey>();
        private static bool _handlerAdded;

        public Key Key { get; private set; }
        public KeyModifier KeyModifiers { get; private set; }
        public Action<HotKey> Action { get; private set; }

        public HotKey(Key key, KeyModifier keyModifiers, Action<HotKey> action)
        {
            Key = key;
            KeyModifiers = keyModifiers;
            Action = action;
        }

        public void Register()
        {
            lock (Registered)
            {
                Registered.Add(this);
                if (!_handlerAdded)
                    EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(Window_PreviewKeyDown));
                _handlerAdded = true;
            }
        }

        public void Unregister()
        {
            lock (Registered)
                Registered.Remove(this);
        }

        /// <summary>
        /// The key registered for a key and modifiers (KeyModifier has ModifierKeys' values).
        /// </summary>
        public static HotKey Find(Key key, ModifierKeys modifiers)
        {
            lock (Registered)
                return Registered.LastOrDefault(x => x.Key == key && (ModifierKeys)(x.KeyModifiers & ~KeyModifier.NoRepeat) == modifiers);
        }

        private static void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            HotKey hotKey = Find(e.Key == Key.System ? e.SystemKey : e.Key, e.KeyboardDevice.Modifiers);
            if (hotKey == null || (e.IsRepeat && hotKey.KeyModifiers.HasFlag(KeyModifier.NoRepeat)))
                return;
            e.Handled = true;
            hotKey.Action?.Invoke(hotKey);
        }
    }
}
