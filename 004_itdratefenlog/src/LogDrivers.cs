/*
 * Log sinks that all write entries as "[LEVEL - timestamp] message": one to the console, one to
 * the debug output and one to a daily file. Logs passes each sink the level, a ready-made
 * timestamp and the final message, and every sink writes a Notice boot line from its constructor.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace it.dratefen.log
{
  public interface ILogDriver
  {
    void Write(LogLevel type, string timestamp, string message);
  }
}


namespace it.dratefen.log.Drivers
{
  public class ConsoleDriver : ILogDriver
  {
    public ConsoleDriver()
    {
      Write(LogLevel.Notice, DateTime.Now.ToString(), "DebugOutputDriver BOOT");
    }
    public void Write(LogLevel type, string timestamp, string message)
    {
      Console.WriteLine(string.Format("[{0} - {1}] {2}", type.ToString().ToUpper(), timestamp, message));
    }
  }

  public class DebugOutputDriver : ILogDriver
  {
    public DebugOutputDriver()
    {
      Write(LogLevel.Notice, DateTime.Now.ToString(), "DebugOutputDriver BOOT");
    }
    public void Write(LogLevel type, string timestamp, string message)
    {
      Debug.WriteLine(string.Format("[{0} - {1}] {2}", type.ToString().ToUpper(), timestamp, message));
    }
  }
  public class FileDriver : ILogDriver
  {
    public string Folder { get; private set; }

    public FileDriver(string path)
    {
      // The folder is stored before the boot line is written, because Write needs it to place the
      // file.
      this.Folder = path;

      Write(LogLevel.Notice, DateTime.Now.ToString(), string.Format("FileDriver BOOT {0}", path));
    }

    public void Write(LogLevel type, string timestamp, string message)
    {
      try
      {
        // This is checked on every write, so a folder removed while running is created again.
        if (!System.IO.Directory.Exists(Folder))
          System.IO.Directory.CreateDirectory(Folder);

        // The name comes from the current clock, not the timestamp argument, so entries roll into
        // a new file each day; month and day are padded, so month 3 gives 03.
        var filename = System.IO.Path.Combine(Folder, string.Format("{0}-{1}-{2}.log", DateTime.Now.Year, DateTime.Now.Month.ToString().PadLeft(2, '0'), DateTime.Now.Day.ToString().PadLeft(2, '0')));

        var line = string.Format("[{0} - {1}] {2}{3}", type.ToString().ToUpper(), timestamp, message, Environment.NewLine);

        System.IO.File.AppendAllText(filename, line);
      }
      catch (Exception ex)
      {
        // Failures go only to debug output, so a log call never throws from this driver.
        Debug.WriteLine(string.Format("LOG FILE DRIVER ERROR: {0}", ex.Message));
      }
    }
  }
}
