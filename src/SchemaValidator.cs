using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace VisualSafeMove2Configurations
{
    /// <summary>
    /// Validates configuration files against the schemas embedded in this assembly.
    /// </summary>
    public static class SchemaValidator
    {
        /// <summary>
        /// Throws the reader's XmlSchemaValidationException where the file breaks the schema
        /// embedded under the given resource name.
        /// </summary>
        public static void Validate(string path, string resourceName)
        {
            XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            using (Stream schema = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                settings.Schemas.Add(XmlSchema.Read(schema, null));
            }

            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                while (reader.Read())
                {
                }
            }
        }
    }
}
