using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace CommonFrontEnd.Tests.Common
{
    /// <summary>
    /// What a view's binding to a static property, {Binding Path=(vm:X.P)}, hears while the view
    /// is open: WPF looks the event StaticPropertyChanged up, public and static, on the class X
    /// that declares P (an event X inherits is not found so), and at each change it reads the
    /// named property again. Each name heard is kept with the value read then (none for a name
    /// that is no property of X).
    /// </summary>
    internal sealed class StaticBinding : IDisposable
    {
        private readonly EventInfo _changed;
        private readonly EventHandler<PropertyChangedEventArgs> _handler;
        private readonly List<Tuple<string, object>> _heard = new List<Tuple<string, object>>();

        public StaticBinding(Type declaring)
        {
            _changed = declaring.GetEvent("StaticPropertyChanged", BindingFlags.Public | BindingFlags.Static);
            Assert.NotNull(_changed);
            _handler = (sender, e) => _heard.Add(Tuple.Create(e.PropertyName, declaring.GetProperty(e.PropertyName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)));
            _changed.AddEventHandler(null, _handler);
        }

        /// <summary>The value of the property that the binding read at the last change it heard of it.</summary>
        public object Last(string property)
        {
            Tuple<string, object> heard = _heard.LastOrDefault(h => h.Item1 == property);
            Assert.True(heard != null, property + " was not heard");
            return heard.Item2;
        }

        public void Dispose()
        {
            _changed.RemoveEventHandler(null, _handler);
        }
    }
}
