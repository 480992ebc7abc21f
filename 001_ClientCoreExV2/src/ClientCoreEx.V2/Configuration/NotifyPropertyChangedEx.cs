/*
 * Base class for the configuration objects: SetProperty assigns a backing field and raises
 * PropertyChanged with the calling property's name, which CallerMemberName supplies, only when the
 * default equality comparer finds the value changed.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ClientCoreEx.Configuration
{
    public class NotifyPropertyChangedEx : INotifyPropertyChanged
    {
        /// <summary> 當屬性改變時 </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
