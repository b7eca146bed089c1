/*
 * Contract for a device scanner bound to a WPF view. It exposes the scanned and found lists, the
 * current selection, a null-visibility flag, and run, stop, find, clear and close controls.
 */
using System.Windows;

namespace it.dratefen.discovery.Classes.Scan
{
    public interface IScanner
    {
        // Binding
        ScanViewModel Scan { get; }
        ScanViewModel Found { get; }
        ScannedDevice Selected { get; set; }
        Visibility IsNull { get; }

        // Methods
        void Close();

        void Run();

        void Complete();

        void Clear();

        bool IsNetwork { get; }

        void Find(string value);

        void Stop();

    }
}
