/*
 * Contract for a scanner: Scan and Found expose device lists as ScanViewModel, Run, Stop and
 * Complete drive a scan, and IsNetwork picks network or serial.
 */
using System.Windows;

namespace it.dratefen.discovery.Classes.Scan
{
    public interface IScanner 
    {
        ScanViewModel Scan { get; }

        ScanViewModel Found { get; }

        ScannedDevice Selected { get; set; }

        Visibility IsNull { get; }

        void Close();

        void Run();

        void Complete();

        void Clear();

        bool IsNetwork { get; } // true -> Network, false -> Serial

        void Find(string value);

        void Stop();

    }
}
