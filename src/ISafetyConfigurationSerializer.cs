using System.Xml.Serialization;
using VisualSafeMove2Configurations.Versions;

namespace VisualSafeMove2Configurations
{
    using System.IO;
    using System.Xml.Schema;
    using System.Linq;
    using Versions.Latest;

    /// <summary>
    /// Reads, writes and validates safety configurations in XML.
    /// </summary>
    public interface ISafetyConfigurationSerializer
    {
        /// <summary>
        /// Serializes to the specified stream, preserving all info from the safety configuration instance.
        /// Note that the data will not be updated with any specific contents that may have changed.
        /// </summary>
        /// <param name="stream">The stream to write to</param>
        /// <param name="safetyConfiguration">The safety configuration to serialize</param>
        void SerializeAsIs(Stream stream, SafetyConfiguration safetyConfiguration);

        /// <summary>
        /// Serializes to the specified stream, ignoring all dynamic elements such as smart components and signals that were
        /// dynamically created. They are however part of the static elements and will be written back to file.
        /// </summary>
        /// <param name="stream">The stream to write to</param>
        /// <param name="safetyConfiguration">The safety configuration to serialize</param>
        void SerializeWithoutDynamicElements(Stream stream, SafetyConfiguration safetyConfiguration);

        /// <summary>
        /// Serializes to the specified file, ignoring all dynamic elements such as smart components
        /// </summary>
        /// <param name="path">The path to serialize to</param>
        /// <param name="safetyConfiguration">The safety configuration to serialize</param>
        void Serialize(string path, SafetyConfiguration safetyConfiguration);

        /// <summary>
        /// Deserializes to the specified stream
        /// </summary>
        /// <param name="stream">The stream to read from</param>
        /// <returns>A new <see cref="SafetyConfiguration"/> instance</returns>
        SafetyConfiguration Deserialize(Stream stream);

        /// <summary>
        /// Validates the file at the path given
        /// </summary>
        /// <param name="path"></param>
        void Validate(string path);
    }
}
