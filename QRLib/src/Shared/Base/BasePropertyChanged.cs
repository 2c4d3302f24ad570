/*
 * Provides INotifyPropertyChanged support. RaisePropertyChanged raises the event once for each
 * name, and SetProperty assigns a field and raises the event only when the value has actually
 * changed.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Shared.Base
{
    public class BasePropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(params string[] names)
        {
            if (PropertyChanged == null) return;
            foreach (var n in names)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(n));
        }

        public void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Comparing with object.Equals means assigning an equal value raises no event.
            if (Equals(field, value)) return;
            field = value;
            RaisePropertyChanged(propertyName);
        }
    }
}
