/*
 * Base for view models: raises PropertyChanged for one or several property names, and invokes
 * nothing when no handler is attached.
 */
using System.ComponentModel;

namespace it.dratefen.discovery.Classes
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaiseEvent(string propname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propname));
        }
        /// <summary>
        /// Raises one event per name, in the order given.
        /// </summary>
        public void RaiseEvents(params string[] names)
        {
            foreach (var p in names)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p));
        }
    }
}
