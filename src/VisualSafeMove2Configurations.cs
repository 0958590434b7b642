/*
 * Holds helpers around the configuration XML: a version reader that needs no deserialization, and
 * an XmlTextWriter that writes indented output without an XML declaration. It also holds a cached
 * serializer for the simplified configuration type, which works like the default serializer but
 * has no attribute overrides and uses its own default namespace.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using VisualSafeMove2Configurations.Versions.Latest;
using VisualSafeMove2Configurations.Versions.Latest.Simplified;

namespace VisualSafeMove2Configurations
{
    public static class SafetyConfigurationHelper
    {
        public static string GetSafetyConfigurationVersion(string xmlFileName)
        {
            XElement root = XElement.Load(xmlFileName);
            XElement safetyConfigNode = FindSafetyConfigurationNode(root);
            if (safetyConfigNode != null)
            {
                // Matching ignores case and namespace, so version, VERSION or a prefixed version
                // attribute all count; a missing node or attribute gives null.
                XAttribute versionAttr = safetyConfigNode.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals("version", StringComparison.InvariantCultureIgnoreCase));
                if (versionAttr != null)
                {
                    return versionAttr.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first, pre-order search that compares only local names and ignores case, so
        /// namespaces are ignored. Returns the first match in document order, the root itself if it
        /// matches, or null.
        /// </summary>
        private static XElement FindSafetyConfigurationNode(XElement element)
        {
            if (element.Name.LocalName.Equals("SafetyConfiguration", StringComparison.InvariantCultureIgnoreCase))
            {
                return element;
            }

            foreach (XElement childElement in element.Elements())
            {
                XElement foundElement = FindSafetyConfigurationNode(childElement);
                if (foundElement != null)
                {
                    return foundElement;
                }
            }

            return null;
        }
    }

    public class SealXmlWriter : XmlTextWriter
    {
        public SealXmlWriter(Stream stream) : base(new StreamWriter(stream))
        {
            Formatting = Formatting.Indented;
        }

        /// <summary>
        /// Left empty so the serializer, which calls this while the writer is at its start, emits
        /// no XML declaration; output begins with the root element.
        /// </summary>
        public override void WriteStartDocument()
        {

        }
    }

    public static class SimplifiedSafetyConfigurationSerializer
    {
        private static XmlSerializer serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(SimplifiedSafetyConfiguration));
                }
                return serializer;
            }
        }

        public static void Serialize(Stream stream, SimplifiedSafetyConfiguration configuration)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, "urn:abb-robotics-simplified-safety-controller-configuration");
            namespaces.Add("xs", "http://www.w3.org/2001/XMLSchema-instance");
            Serializer.Serialize(new SealXmlWriter(stream), configuration, namespaces);
        }

        public static SimplifiedSafetyConfiguration Deserialize(Stream stream)
        {
            // Nulling XmlResolver stops fetching of external DTDs or entities, as in the default
            // serializer's Deserialize.
            return (SimplifiedSafetyConfiguration)Serializer.Deserialize(new XmlTextReader(stream) { XmlResolver = null });
        }
    }
}
