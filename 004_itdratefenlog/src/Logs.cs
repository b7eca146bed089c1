/*
 * A static logging front end: each level method calls Write, which drops Debug entries unless
 * DebugMode is on and formats the message only when arguments are given. It then hands the
 * message, with a fresh timestamp, to every registered driver. Drivers and settings are static, so
 * Setup or Add must run before any output appears; with no driver, calls do nothing. ChronoTrace
 * measures elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace it.dratefen.log
{
  public class ChronoTrace
  {
    public DateTime Start { get; private set; }
    /// <summary>
    /// This is recomputed from the clock on each read, so successive reads keep growing.
    /// </summary>
    public double Elapsed { get { return (DateTime.Now - Start).TotalMilliseconds; } }

    public ChronoTrace()
    {
      this.Start = DateTime.Now;
    }

  }
  public enum LogLevel
  {
    Debug,
    Error,
    Warning,
    Notice,
    Info,
  }

  public enum Timestamp
  {
    Full,
    Date,
    Time
  }

  public class Logs
  {
    /// <summary>
    /// Drivers are keyed by their runtime type name, so at most one driver of each class is kept.
    /// </summary>
    static Dictionary<string, ILogDriver> drivers = new Dictionary<string, ILogDriver>();
    /// <summary>
    /// Left unset, this is Full, the enum's first value.
    /// </summary>
    public static Timestamp Timestamp { get; set; }
    public static bool DebugMode { get; set; }

    public static ChronoTrace TraceChrono()
    {
      return new ChronoTrace();
    }

    static string Ts()
    {
      switch (Timestamp)
      {
        case Timestamp.Full: return DateTime.Now.ToString();
        case Timestamp.Date: return DateTime.Now.ToShortDateString();
        // This is a TimeSpan string, with fractional seconds when they are nonzero.
        case Timestamp.Time: return DateTime.Now.TimeOfDay.ToString();
      }
      return DateTime.Now.ToString();
    }

    static void Write(LogLevel type, string message, object[] args = null)
    {
      if (!DebugMode && type == LogLevel.Debug)
        return;

      if (args != null)
      {
        message = string.Format(message, args);
      }

      foreach (var d in drivers.Values)
      {
        // Ts is called once per driver, so drivers can get slightly different timestamps for one
        // entry.
        d.Write(type, Ts(), message);
      }
    }
    #region simple level based
    public static void Debug(string message, object arg = null)
    {
      // Without an argument the message is written as it is, so literal braces in it need no
      // doubling.
      Write(LogLevel.Debug, message, arg == null ? null : new[] { arg });
    }

	/// <summary>
	/// Calls with two or more format arguments resolve to this overload.
	/// </summary>
	public static void Debug( string message, params object[] args)
	{
		Write(LogLevel.Debug, message, args);
	}

    public static void Warning(string message, params object[] args)
    {
      Write(LogLevel.Warning, message, args);
    }

    public static void Warning(string message, object arg = null)
    {
      Write(LogLevel.Warning, message, arg == null ? null : new[] { arg });
    }

    public static void Notice(string message, params object[] args)
    {
      Write(LogLevel.Notice, message, args);
    }

    public static void Notice(string message, object arg = null)
    {
      Write(LogLevel.Notice, message, arg == null ? null : new[] { arg });
    }

    public static void Info(string message, params object[] args)
    {
      Write(LogLevel.Info, message, args);
    }

    public static void Info(string message, object arg = null)
    {
      Write(LogLevel.Info, message, arg == null ? null : new[] { arg });
    }

    public static void Error(string message, params object[] args)
    {
      Write(LogLevel.Error, message, args);
    }

    public static void Error(string message, object arg = null)
    {
      Write(LogLevel.Error, message, arg == null ? null : new[] { arg });
    }

    public static void Error(Exception ex = null)
    {
      // A null exception logs nothing.
      if (ex == null)
        return;
      // Message and stack trace go out as two separate Error entries, unformatted, so braces in
      // them stay literal.
      Write(LogLevel.Error, ex.Message);
      Write(LogLevel.Error, ex.StackTrace);
    }

    #endregion
    #region setup
    public static void Add(ILogDriver driver)
    {
      var t = driver.GetType().ToString();

      // A second driver of the same class is silently ignored; for example, a FileDriver for
      // another folder keeps only the first folder.
      if (!drivers.ContainsKey(t))
      {
        drivers.Add(t, driver);
      }
    }
    public static void Add(List<ILogDriver> drivers)
    {
      // The parameter hides the static dictionary; each item goes through the single Add and its
      // duplicate check.
      foreach (var d in drivers)
        Add(d);
    }
	public static void Setup(ILogDriver driver, bool debug = false)
	{
		Add(driver);
		// Each Setup call overwrites DebugMode, so a later call without the flag turns debug
		// output off again.
		DebugMode = debug;
	}
	public static void Setup(List<ILogDriver> drivers, bool debug = false)
	{
		Add(drivers);
		DebugMode = debug;
	}

	#endregion
}
}
