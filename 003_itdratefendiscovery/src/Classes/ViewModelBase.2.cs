/*
 * Implements INotifyPropertyChanged with helpers that raise PropertyChanged for one or several
 * property names and do nothing when no handler is attached. Callers pass names as strings, so
 * renaming a property means updating its string too.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace it.dratefen.discovery.Classes
{
    public class ViewModelBase : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        public void RaiseEvent(string propname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        public void RaiseEvents(string[] names)
        {
            foreach (string s in names)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(s));
                }
            }
        }
    }
}
