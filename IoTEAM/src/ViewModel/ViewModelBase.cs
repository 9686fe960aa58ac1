/*
 * Gives view models property-change notification: derived classes call OnPropertyChanged with a
 * property name, which raises PropertyChanged only if a handler is attached.
 */
using System.ComponentModel;

namespace IoTEAM.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
    }
}
