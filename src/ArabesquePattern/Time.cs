using System;

namespace ArabesquePattern
{
  /// <summary>
  /// The time licence of this version: the licensed components run only before its expiry date.
  /// </summary>
  public class Time
  {
    private static readonly DateTime Expiry = new DateTime(2026, 8, 1);

    public bool TimeChecking()
    {
      return DateTime.Now < Expiry;
    }

    public string GetMessage()
    {
      return "This version has expired. Please download the latest version.";
    }
  }
}
