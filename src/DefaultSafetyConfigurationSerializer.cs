/*
 * Reads and writes SafetyConfiguration objects as XML through one shared XmlSerializer that
 * carries attribute overrides. Serialize writes the file through SerializeAsIs into a
 * SealXmlWriter, closes it, and then has checksum helpers rewrite the saved file.
 * SerializeWithoutDynamicElements blanks the seal's checksum and creation date only for the length
 * of one write. Every public member is virtual, so version-specific subclasses can change what is
 * written or which schema Validate uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using VisualSafeMove2Configurations.LockManager;

namespace VisualSafeMove2Configurations
{
    using Versions.Latest;
    
    public class DefaultSafetyConfigurationSerializer : ISafetyConfigurationSerializer
    {
        /// <summary>
        /// Built on first use and shared by every instance and subclass. An XmlSerializer made with
        /// overrides generates a new temporary assembly each time it is constructed, so it is kept
        /// rather than rebuilt.
        /// </summary>
        private static XmlSerializer serializer;
        protected static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    // Create overrides that allow us to have optional non-nillable attributes.
                    // See https://support.microsoft.com/en-us/kb/311572.
                    XmlAttributeOverrides memberOverrides = GetXmlAttributeOverrides();

                    // Create serializer with overrides in place
                    serializer = new XmlSerializer(typeof(SafetyConfiguration), memberOverrides);
                }
                return serializer;
            }
        }

        /// <summary>
        /// Maps Module.wdTimeout and MappedFuncIO.width each to nothing but its own XmlAttribute
        /// declaration. An override replaces all serialization attributes of that member, so any
        /// other attribute on those properties is ignored by this serializer.
        /// </summary>
        protected static XmlAttributeOverrides GetXmlAttributeOverrides()
        {
            // Create overrides that allow us to have optional non-nillable attributes.
            XmlAttributeOverrides attributeOverrides = new XmlAttributeOverrides();

            // Module.wdTimeout
            attributeOverrides.Add(typeof(Module), "wdTimeout", CreateDefaultValueAttributeOverride(typeof(Module), "wdTimeout"));

            // MappedFuncIO.width
            attributeOverrides.Add(typeof(MappedFuncIO), "width", CreateDefaultValueAttributeOverride(typeof(MappedFuncIO), "width"));

            return attributeOverrides;
        }

        protected static XmlAttributes CreateDefaultValueAttributeOverride(Type type, string propertyName)
        {
            // GetProperty yields null for an unknown name, which throws here; a property without
            // XmlAttributeAttribute gives a null override attribute.
            XmlAttributeAttribute attributeOverride = type.GetProperty(propertyName).GetCustomAttributes(typeof(XmlAttributeAttribute), inherit: false).FirstOrDefault() as XmlAttributeAttribute;

            return new XmlAttributes
            {
                XmlAttribute = attributeOverride
            };
        }

        public virtual void SerializeAsIs(Stream stream, SafetyConfiguration safetyConfiguration)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "urn:abb-robotics-safety-controller-configuration");
            namespaces.Add("xs", "http://www.w3.org/2001/XMLSchema-instance");
            Serializer.Serialize(new SealXmlWriter(stream), safetyConfiguration, namespaces);
        }

        public virtual void Serialize(string path, SafetyConfiguration safetyConfiguration)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                SerializeAsIs(stream, safetyConfiguration);
            }

            // Runs after the using block has closed the file, because both helpers work on the
            // saved path; the protected-elements checksum is written before the new overall
            // checksum.
            ChecksumHelper.WriteProtectedElementsChecksum(path);
            ChecksumHelper.WriteNewChecksum(path);
        }

        public virtual SafetyConfiguration Deserialize(Stream stream)
        {
            // Setting XmlResolver to null stops the reader from fetching external DTDs or entities
            // that the input refers to.
            return (SafetyConfiguration)Serializer.Deserialize(new XmlTextReader(stream) { XmlResolver = null });
        }

        public virtual void SerializeWithoutDynamicElements(Stream stream, SafetyConfiguration safetyConfiguration)
        {
            // Remove dynamically added elements that shouldn't be part of the checksum.
            string checksum = safetyConfiguration.ConfigurationSeal.checksum;
            DateTime creationDate = safetyConfiguration.ConfigurationSeal.creationDate;

            // For example, a seal holding a checksum and a date is written with checksum="" and
            // DateTime.MinValue. ConfigurationSeal must not be null.
            safetyConfiguration.ConfigurationSeal.checksum = string.Empty;
            safetyConfiguration.ConfigurationSeal.creationDate = DateTime.MinValue;

            try
            {
                SerializeAsIs(stream, safetyConfiguration);
            }
            finally
            {
                // Add back dynamically added elements to result of method.
                safetyConfiguration.ConfigurationSeal.checksum = checksum;
                safetyConfiguration.ConfigurationSeal.creationDate = creationDate;
            }
        }

        public virtual void Validate(string path)
        {
            SchemaValidator.Validate(path, "VisualSafeMove2Configurations.Versions.Latest.SafetyControllerSchema.xsd");
        }
    }
}
