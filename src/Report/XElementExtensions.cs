/*
 * XML lookup helpers that match element names by local name only, so namespaces are ignored, and
 * match attribute names without regard to case. Numeric attributes are parsed with the invariant
 * culture. FindElementsById and FindElementsOrderById both build on the recursive FindElements
 * search.
 */
namespace VisualSafeMove2Configurations.Report {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Xml.Linq;

  static class XElementExtensions {
    /// <summary>
    /// Throws if a matching element lacks the id attribute, because GetAttribute returns null.
    /// </summary>
    public static IEnumerable<XElement> FindElementsById(this XElement element, string name, string idAttribute, string idToLookFor) {
      foreach (var item in element.FindElements(name)) {
        // The id comparison is case-sensitive, unlike the attribute-name lookup.
        if (item.GetAttribute(idAttribute).Value.Equals(idToLookFor, StringComparison.InvariantCulture))
          yield return item;
      }
    }
    /// <summary>
    /// The search includes the element itself and then its descendants, depth-first in document
    /// order. All matches are collected into a list before any are returned.
    /// </summary>
    public static IEnumerable<XElement> FindElements(this XElement element, string name) {
      var results = new List<XElement>();
      if (element.Name.LocalName.Equals(name))
        results.Add(element);
      foreach (var item in element.Elements()) {
        results.AddRange(item.FindElements(name));
      }
      return results;
    }

    public static XAttribute GetAttribute(this XElement element, string attributeName) {
      // The name match ignores case. Returns null when no such attribute exists.
      return element.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(attributeName, StringComparison.InvariantCultureIgnoreCase));
    }

    public static int GetAttributeInt(this XElement element, string attributeName) {
      // This throws if the attribute is missing or its value is not an integer.
      return int.Parse(element.GetAttribute(attributeName).Value);
    }

    public static double GetAttributeDouble(this XElement element, string attributeName) {
      // Invariant culture means "1.5" parses the same way on every machine, whatever its decimal
      // separator.
      return double.Parse(element.GetAttribute(attributeName).Value, CultureInfo.InvariantCulture.NumberFormat);
    }

    public static Dictionary<int, XElement> FindElementsOrderById(this XElement element, string name, string idAttributeName) {
      Dictionary<int, XElement> results = new Dictionary<int, XElement>();

      foreach (var item in element.FindElements(name)) {
        var id = item.GetAttributeInt(idAttributeName);
        // Dictionary.Add throws on a duplicate id, so every matching element needs a distinct id.
        results.Add(id, item);
      }
      return results;
    }
  }
}
