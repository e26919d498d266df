using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace CommonFrontEnd.Tests.Common
{
    /// <summary>
    /// What a view's {Binding Path=(vm:T.P)} holds, as WPF keeps it: P as InitializeComponent
    /// reads it, then again each time the StaticPropertyChanged event that T itself declares
    /// (Type.GetEvent, public static: not one T inherits) names P. Heard lists every name it raises.
    /// </summary>
    internal sealed class StaticBinding : IDisposable
    {
        private readonly EventInfo _changed;
        private readonly EventHandler<PropertyChangedEventArgs> _handler;
        public readonly List<string> Heard = new List<string>();
        public object Value;

        public StaticBinding(Type type, string property)
        {
            PropertyInfo read = type.GetProperty(property, BindingFlags.Public | BindingFlags.Static);
            Value = read.GetValue(null);
            _changed = type.GetEvent("StaticPropertyChanged", BindingFlags.Public | BindingFlags.Static);
            _handler = (sender, e) =>
            {
                Heard.Add(e.PropertyName);
                if (e.PropertyName == property)
                    Value = read.GetValue(null);
            };
            _changed?.AddEventHandler(null, _handler);
        }

        public void Dispose()
        {
            _changed?.RemoveEventHandler(null, _handler);
        }
    }
}
