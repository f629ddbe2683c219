using System;
using System.Drawing;
using System.IO;

namespace Raldator.LibUtils
{
  public static class Extensions
  {
    public static bool NotEmpty(this string _s) { return !string.IsNullOrEmpty(_s); }

    public static bool IsEmpty(this string _s) { return string.IsNullOrEmpty(_s); }

    /// <summary>
    /// "true", "yes" and "1" in any case are true; anything else, null included, is false.
    /// </summary>
    public static bool IsTrue(this string _s)
    {
      string s = (_s ?? "").Trim().ToLowerInvariant();
      return s == "true" || s == "yes" || s == "1";
    }

    /// <summary>
    /// Whether the text contains _sPart, ignoring case.
    /// </summary>
    public static bool Has(this string _s, string _sPart)
    {
      return _s != null && _s.IndexOf(_sPart, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Reads a leading whole number the way JavaScript's parseInt does: leading blanks and a sign
    /// are allowed, "0x" reads hexadecimal, reading stops at the first other character, and text
    /// with no number gives 0.
    /// </summary>
    public static int jsParseInt(this string _s)
    {
      string s = (_s ?? "").Trim();
      int nSign = 1, i = 0, nBase = 10;
      if(i < s.Length && (s[i] == '-' || s[i] == '+'))
        nSign = s[i++] == '-' ? -1 : 1;
      if(i + 1 < s.Length && s[i] == '0' && (s[i + 1] == 'x' || s[i + 1] == 'X'))
      {
        nBase = 16;
        i += 2;
      }

      long nValue = 0;
      for(; i < s.Length; i++)
      {
        int nDigit = Uri.IsHexDigit(s[i]) ? Convert.ToInt32(s[i].ToString(), 16) : 99;
        if(nDigit >= nBase)
          break;
        nValue = Math.Min(nValue * nBase + nDigit, int.MaxValue);
      }
      return (int)(nSign * nValue);
    }

    /// <summary>
    /// "left,top,width,height" (millimetres) to a rectangle; anything else throws FormatException.
    /// </summary>
    public static Rectangle MakeRectangle(this string _s)
    {
      string[] a = (_s ?? "").Split(',');
      if(a.Length != 4)
        throw new FormatException("Expected left,top,width,height but got '" + _s + "'");
      return new Rectangle(int.Parse(a[0].Trim()), int.Parse(a[1].Trim()), int.Parse(a[2].Trim()), int.Parse(a[3].Trim()));
    }

    public static string ToBatchString(this DateTime _dt) { return _dt.ToString("yyyyMMddHHmmssfff"); }

    /// <summary>
    /// Deletes everything inside the folder, read-only files included, and keeps the folder.
    /// </summary>
    public static void Clearout(this DirectoryInfo _di)
    {
      foreach(FileInfo fi in _di.GetFiles())
      {
        fi.Attributes = FileAttributes.Normal;
        fi.Delete();
      }
      foreach(DirectoryInfo sub in _di.GetDirectories())
      {
        sub.Clearout();
        sub.Delete(true);
      }
    }

    public static bool IsOdd(this int _n) { return _n % 2 != 0; }

    public static int SetFlag(this int _n, Enum _Flag) { return _n | Convert.ToInt32(_Flag); }

    public static bool HasFlag(this int _n, Enum _Flag)
    {
      int nFlag = Convert.ToInt32(_Flag);
      return (_n & nFlag) == nFlag;
    }
  }
}
