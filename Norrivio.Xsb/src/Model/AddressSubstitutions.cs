/*
 * Loads a two-way table of name substitutions from XML and applies it in either direction. The
 * constructor calls ReadFromFile, which reads from the explicit filename if one is set, else from
 * Properties/AddressAdjustment.xml beside the executing assembly, else from an embedded resource.
 * Each Adjust element pairs its first attribute's value with its inner XML. Substitute looks a
 * name up forward and ConvertBackToDBVariant looks it up backward. Instance hands out one shared
 * object, built lazily under double-checked locking.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
  public sealed class AddressSubstitutions
  {
    public const string PropertiesFolder = "Properties";
    public const string AdjustmentFileName = "AddressAdjustment.xml";
    private Dictionary<string, string> substitutions = new Dictionary<string, string>();
    private Dictionary<string, string> reverseDictionary = new Dictionary<string, string>();
    /// <summary>
    /// When non-empty, this names the only source tried: if that file is missing, ReadFromFile
    /// leaves both maps empty and does not fall back to the other sources.
    /// </summary>
    private string ExternallySetFilename = null;

    public AddressSubstitutions(string externallySetFilename = null)
    {
      this.ExternallySetFilename = externallySetFilename;

      this.ReadFromFile();
    }

    private static readonly object lockObj = new object();
    private static AddressSubstitutions instance = null;

    /// <summary>
    /// Примечание: параметр externallySetFilename используется только при первом вызове, при повторном - игнорируется
    /// </summary>
    public static AddressSubstitutions Instance(string externallySetFilename = null)
    {
      if (instance == null)
      {
        lock (lockObj)
        {
          if (instance == null)
          {
            instance = new AddressSubstitutions(externallySetFilename);
          }
        }
      }
      return instance;
    }

    public string Substitute (string addrObjectName)
    {
      // Null, empty and whitespace input comes back unchanged without a lookup, and so does any
      // name that is not in the map.
      if (string.IsNullOrWhiteSpace(addrObjectName))
        return addrObjectName;
      if (this.substitutions.TryGetValue(addrObjectName, out string substituteValue))
        return substituteValue;
      return addrObjectName;
    }

    public string ConvertBackToDBVariant(string addrObjectName)
    {
      if (string.IsNullOrWhiteSpace(addrObjectName))
        return addrObjectName;
      if (this.reverseDictionary.TryGetValue(addrObjectName, out string substituteValue))
        return substituteValue;
      return addrObjectName;
    }

    private string DetermineFileName()
    {
      if (!string.IsNullOrEmpty(this.ExternallySetFilename))
        return this.ExternallySetFilename;
      // If nothing is found here, null is returned and ReadFromFile falls back to the embedded
      // resource.
      var repackedFileFullName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + PropertiesFolder + Path.DirectorySeparatorChar + AdjustmentFileName;
      if (File.Exists(repackedFileFullName))
        return repackedFileFullName;
      return null;
    }

    public void ReadFromFile()
    {
      var xDoc = new XmlDocument();
      var fileFullName = this.DetermineFileName();
      if (!string.IsNullOrEmpty(fileFullName))
      {
        if (!File.Exists(fileFullName))
          return;
        xDoc.Load(fileFullName);
      }
      else
      {
        var manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Norrivio.Xsb.Properties." + AdjustmentFileName);
        if (manifestResourceStream == null)
          return;
        xDoc.Load(manifestResourceStream);
      }

      // A missing AddressAdjustments root or Region element leaves the maps as they were, and only
      // the first Region is read.
      XmlNode adjustments = xDoc.SelectSingleNode("AddressAdjustments");
      if (adjustments == null)
        return;
      XmlNode node = adjustments.SelectSingleNode("Region");
      if (node == null)
        return;
      var list = node.SelectNodes("Adjust");
      foreach (XmlNode xmlNode in list)
      {
        // The first attribute is taken whatever its name, so every Adjust element needs at least
        // one. The inner XML, markup included, becomes the substitute.
        var originalOrLeftwardValue = xmlNode.Attributes.Item(0).Value;
        var substituteOrRightwardValue = xmlNode.InnerXml;
        // On duplicates the first entry wins in each direction. With A→X then B→X, Substitute("B")
        // gives X but ConvertBackToDBVariant("X") gives A. Calling ReadFromFile again only adds
        // keys that are new.
        if (!this.substitutions.ContainsKey(originalOrLeftwardValue))
          this.substitutions.Add(originalOrLeftwardValue, substituteOrRightwardValue);
        if (!this.reverseDictionary.ContainsKey(substituteOrRightwardValue))
          this.reverseDictionary.Add(substituteOrRightwardValue, originalOrLeftwardValue);
      }
    }
  }
}
