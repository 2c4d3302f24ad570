/*
 * Comparison helpers for person records (Справка) and entity trees. CreatePersonComparision clones
 * both persons through an XML round trip. It then runs a PackageComparer with logical control
 * services subscribed, and has the comparer fill the clones with solutions. The other methods scan
 * entity trees for scalar property values, measure edit distance, load control rules from XML
 * files and compute a sequence difference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using Norrivio.Xsb.Observers;
using Norrivio.Xsb.Providers;

namespace Norrivio.Xsb.Utils {
  public static class CompareUtils {
    public static Справка ClonePerson(Справка person) {
      var package = new Пакет();
      package.Справки.Add(person);
      // Serializing a throwaway package and deserializing it yields a separate copy of the person,
      // built from the XML rather than from the input objects.
      var xml = XsbUtils.Serialize(package, false);
      return XsbUtils.DeserializePackage(xml).Справки[0];
    }

    public static (Справка Person1Solutions, Справка Person2Solutions) CreatePersonComparision(
      Справка person1,
      Справка person2,
      Пакет package1 = null,
      Пакет package2 = null,
      bool current = false,
      bool analyse = false,
      bool saveCmpResult = true) {
      var person1Solutions = ClonePerson(person1);
      var person2Solutions = ClonePerson(person2);

      var comparer = new PackageComparer(person1, person2,
        package1,
        package2, current, analyse, saveCmpResult);
      // Services must subscribe before Compare runs; with analyse set, only the person-level
      // service is attached.
      if (!analyse) new PackageLogicalControlService().Subscribe(comparer);
      new PersonLogicalControlService().Subscribe(comparer);
      if (!analyse) {
        new SimpleLogicalControlService().Subscribe(comparer);
        new ComplexP1LogicalControlService().Subscribe(comparer);
        new ComplexP2LogicalControlService().Subscribe(comparer);
      }
      comparer.Compare();

      return comparer.CreatePersonSolutions(person1Solutions, person2Solutions);
    }

    public static void ScanTree(EntityModel entityModel, TreeScanNodeInfo nodeInfo) {
      if (entityModel == null || nodeInfo == null) return;
      nodeInfo.Arg ??= new Dictionary<string, object>();

      var visitor = new TreeVisitor<object, TreeScanNodeInfo>((x, node) => {
        var scanNode = node as TreeScanNodeInfo;
        var type = x.GetType();
        foreach (var prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance |
                                                BindingFlags.GetProperty | BindingFlags.GetField)) {
          var value = prop.GetValue(x, null);

          var list = value as IEnumerable;

          // Only strings and null values pass this check, so other enumerables such as collections
          // are skipped. Of the rest, only properties whose type lives outside the model's
          // assembly are recorded, keyed by parent path, a bar and the property's text form.
          if (!(list is string || list == null)) continue;
          if (prop.PropertyType.Assembly != type.Assembly)
            ((Dictionary<string, object>) nodeInfo.Arg).Add(scanNode.ParentPath + "|" + prop, value);
        }
      });
      entityModel.Accept(visitor, nodeInfo);
    }

    public static int LevenshteinDistance(string string1, string string2) {
      if (string1 == null && string2 == null) return 0;
      // A single null input counts as maximally distant, so any pair of real strings compares as
      // closer.
      if (string1 == null || string2 == null) return Int32.MaxValue;

      int[,] distance = new int[string1.Length + 1, string2.Length + 1];

      for (int i = 0; i <= string1.Length; i++) {
        distance[i, 0] = i;
      }

      for (int j = 0; j <= string2.Length; j++) {
        distance[0, j] = j;
      }

      for (int i = 1; i <= string1.Length; i++) {
        for (int j = 1; j <= string2.Length; j++) {
          // Each cell takes the cheapest of a delete, an insert or a substitution, and a
          // substitution is free when the characters match; for "ab" and "b" the table ends at 1.
          var cost = (string1[i - 1] == string2[j - 1]) ? 0 : 1;
          distance[i, j] = System.Math.Min(
            System.Math.Min(distance[i - 1, j] + 1, distance[i, j - 1] + 1),
            distance[i - 1, j - 1] + cost);
        }
      }

      return distance[string1.Length, string2.Length];
    }

    public static LogicalControlRules LoadLogicalControlRules(string controlFile, string path = null) {
      string basedir = path;
      string dir = "";
      if (path == null) {
        basedir = AppDomain.CurrentDomain.BaseDirectory;
        // Without a path, files are looked up under Properties/LogicalControl in the application
        // base directory; with a path, they are looked up directly inside it, so "Rules" becomes
        // <path>/Rules.xml. A missing file returns null.
        dir = $@"Properties{Path.DirectorySeparatorChar}LogicalControl";
      }

      var fileName = Path.Combine(basedir, dir, controlFile + ".xml");

      if (!File.Exists(fileName))
        return null;

      var xDoc = new XmlDocument();
      xDoc.Load(fileName);

      return XsbUtils.Deserialize<LogicalControlRules>(xDoc.InnerXml);
    }

    public static IEnumerable<TSource> Except<TSource>(IEnumerable<TSource> first, IEnumerable<TSource> second,
      IEqualityComparer<TSource> comparer = null) {
      // Arguments are checked here, outside the iterator, so a null throws when Except is called
      // rather than on first enumeration.
      if (first == null || second == null) {
        throw new ArgumentNullException();
      }

      return ExceptIterator(first, second, comparer);
    }

    private static IEnumerable<TSource> ExceptIterator<TSource>(IEnumerable<TSource> first,
      IEnumerable<TSource> second, IEqualityComparer<TSource> comparer) {
      var set = new JustASet<TSource>(comparer);

      set.AddRange(second);

      foreach (var element in first) {
        // An element of first is dropped when the set reports a successful removal; how repeated
        // elements cancel out depends on JustASet's Remove.
        if (set.Remove(element)) continue;
        yield return element;
      }
    }
  }
}
