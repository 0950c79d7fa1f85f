/*
 * Parses a version string into integer major and minor numbers. Setting Update stores the text and
 * reparses it at once, and the constructor seeds a string that parses to 0 and 0.
 */
using System;
using System.Collections.Generic;


namespace DORTEVIK.Engr.Profiler
{
  public class Model
  {
    private string model;
    private int major;
    private int minor;

    public Model()
    {
      Update = "9999-9 R0.0.0";
    }
    public string Update
    {
      set
      {
        model = value;
        Proc();
      }
    }
    private void Error()
    {
      major = minor = 0;
      return;
    }
    /// <summary>
    /// Major runs from the first digit after the first space up to the next dot, and minor up to
    /// any following dot; e.g. "1234-5 R2.17.3" gives 2 and 17. A missing space, digit or dot
    /// zeroes both.
    /// </summary>
    private void Proc()
    {
      string r;
      int i = model.IndexOf(" ");
      if (i < 0)
      {
        Error();
        return;
      }
      string s = model.Remove(0, i + 1);
      string num = "0123456789";
      char[] nums = num.ToCharArray();
      i = s.IndexOfAny(nums);
      if (i < 0)
      {
        Error();
        return;
      }
      int e = s.IndexOf(".");
      if (e < 0)
      {
        Error();
        return;
      }
      r = s.Substring(i, e - i);
      major = Convert.ToInt16(r);
      s = s.Remove(0, e + 1);
      e = s.IndexOf(".");
      if (e >= 0)
      {
        s = s.Substring(0, e);
      }
      int l = s.Length;
      // Stops at the first position with no digit at or after it, so trailing non-digits are cut,
      // e.g. "3b" becomes "3".
      for (e = 0; e < l; e++)
      {
        i = s.IndexOfAny(nums, e);
        if (i < 0)
        {
          break;
        }
      }
      r = s.Substring(0, e);
      minor = Convert.ToInt16(r);
      return;
    }
    public int Major
    {
      get
      {
        return (major);
      }
    }
    public int Minor
    {
      get
      {
        return (minor);
      }
    }
  }
}
