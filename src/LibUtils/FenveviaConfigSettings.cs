/*
 * Reads the file once at construction into a dictionary that answers every get; each set rewrites
 * the whole file from that dictionary, creating its folder if needed. Changes another process
 * makes to the file after loading are not seen, and the next set overwrites them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Raldator.LibUtils
{
  /// <summary>
  /// A settings file of keys and values (appSettings "add" elements). A missing key reads as "",
  /// and every set is saved at once.
  /// </summary>
  public class FenveviaConfigSettings
  {
    private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

    public string Filename { get; private set; }

    public FenveviaConfigSettings(string _sFilename)
    {
      Filename = _sFilename;
      if(File.Exists(_sFilename))
      {
        // Every add element anywhere in the file counts; for a duplicate key the last one wins,
        // and a missing key or value attribute is stored as "".
        foreach(XElement e in XDocument.Load(_sFilename).Descendants("add"))
          m_Values[(string)e.Attribute("key") ?? ""] = (string)e.Attribute("value") ?? "";
      }
    }

    public string this[string _sKey]
    {
      get
      {
        string sValue;
        return m_Values.TryGetValue(_sKey, out sValue) ? sValue : "";
      }
      set
      {
        m_Values[_sKey] = value ?? "";
        Save();
      }
    }

    private void Save()
    {
      Utils.CreateDirectoryIfNotExists(Path.GetDirectoryName(Path.GetFullPath(Filename)));
      new XDocument(new XElement("configuration", new XElement("appSettings",
        m_Values.Select(kv => new XElement("add", new XAttribute("key", kv.Key), new XAttribute("value", kv.Value)))))).Save(Filename);
    }
  }
}
