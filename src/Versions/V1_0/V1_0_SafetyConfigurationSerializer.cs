/*
 * Writes configurations in the 1.0 format and validates them against the 1.0 schema. Before either
 * serialize path runs, it sets ConfigurationSeal.swVersion to null, which XmlSerializer then
 * leaves out. The change is made on the caller's object and is not undone.
 */
using System.IO;
using System.Xml.Serialization;
using VisualSafeMove2Configurations.Versions.Latest;

namespace VisualSafeMove2Configurations.Versions.V1_0
{
    public class V1_0_SafetyConfigurationSerializer : DefaultSafetyConfigurationSerializer
    {
        public override void Serialize(string path, SafetyConfiguration safetyConfiguration)
        {
            RemoveNewElements(safetyConfiguration);
            // base.Serialize calls the virtual SerializeAsIs, so the removal runs a second time;
            // setting null again changes nothing.
            base.Serialize(path, safetyConfiguration);
        }

        public override void SerializeAsIs(Stream stream, SafetyConfiguration safetyConfiguration)
        {
            RemoveNewElements(safetyConfiguration);
            base.SerializeAsIs(stream, safetyConfiguration);
        }

        public override void Validate(string path)
        {
            SchemaValidator.Validate(path, "VisualSafeMove2Configurations.Versions.V1_0.sc_cfg.1.0.xsd");
        }

        private void RemoveNewElements(SafetyConfiguration safetyConfiguration)
        {
            // Remove new elements that don't exist in version 1.0
            safetyConfiguration.ConfigurationSeal.swVersion = null;
        }
    }
}
