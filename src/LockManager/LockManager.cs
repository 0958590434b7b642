/*
 * Reads and updates integrity checksums in a safety configuration XML file whose root is
 * SafetyConfiguration and whose ConfigurationSeal child carries a checksum attribute. Whole-file
 * checksums come from a native library chosen by process bitness. A second checksum, on
 * ConfigurationSeal/ProtectedElements, is a SHA-256 over the elements whose protected attribute is
 * true. Each public method loads the file with whitespace preserved, finds the seal through
 * FindSafetyConfigCategory and throws InvalidOperationException if it is absent. Both kinds of
 * checksum are formatted by MakeChecksumString.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace VisualSafeMove2Configurations.LockManager
{
    public static class ChecksumHelper
    {
        public class xmlConstants
        {
            public class xmlConstantsAttributes
            {
                // Attribute on lock containing hash
                public static readonly string attrNameChecksum = "checksum";
                // Name attribute
                public static readonly string attrName = "name";
                // Signal name attribute
                public static readonly string attrSigName = "sigName";
            }

            public class xmlConstantsTags
            {
                // Locked node
                public static readonly string tagNameConfigSealedNode = "ConfigurationSeal";
                public static readonly string tagNameProtectedElementsNode = "ProtectedElements";

                // Safety Conf Tag
                public static readonly string tagNameSafetyConfig = "SafetyConfiguration";
                public static readonly string tagNameSealedSafety = "SealedSafetyConfiguration";
                public static readonly string tagNameCfg = "Cfg";
                public static readonly string tagNameCL_Cfg = "ClCfg";
                public static readonly string tagNameSSC = "DriveModuleConfiguration";
            }

            public class xmlConstantsXPath
            {
                // xpath of SIOS:
                public static readonly string xPathSiosSignals = "//SafetyConfiguration/ConfigurationSeal/Cfg/Signal";
                public static readonly string xPathCLSignals = "//Signal";
                public static readonly string xPathCLOperation = "//operation/*";
            }

            public class xmlConstantsSchemas
            {
                // Namespace strings for SIOS and SSC
                public static readonly string siosNameSpace = "urn:abb-robotics-sios-configuration";
                public static readonly string siosSchemaFile = "siosConf.xsd";
                public static readonly string sscNameSpace = "urn:abb-robotics-safemove-configuration";
                public static readonly string sscSchemaFile = "VisualSafeMove2Configurationschema.xsd";
            }

        }

        /// <summary>
        /// Loads the file, overwrites the seal's checksum attribute with the given text and saves
        /// in place. The attribute must already exist on ConfigurationSeal. A missing seal raises
        /// InvalidOperationException and leaves the file unchanged.
        /// </summary>
        public static void WriteNewCheckSum(string fileName, string newCheckSum)
        {
            XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
            doc.Load(fileName);

            XmlNode configurationSealNode = FindConfigurationSeal(doc);

            if (configurationSealNode != null)
            {
                configurationSealNode.Attributes[xmlConstants.xmlConstantsAttributes.attrNameChecksum].Value = newCheckSum;
                doc.Save(fileName);
            }
            else
            {
                throw new InvalidOperationException("Could not find the ConfigurationSeal node when trying to update Checksum");
            }
        }

        /// <summary>
        /// Recomputes the seal checksum in four steps. It clears the attribute to an empty string,
        /// saves, runs the native checksum over the saved file, then reloads and stores the result
        /// through WriteNewCheckSum. Clearing first keeps the previous value out of the new
        /// calculation. The name differs from WriteNewCheckSum only in letter case.
        /// </summary>
        public static void WriteNewChecksum(string fileName)
        {
            XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
            doc.Load(fileName);

            var node = FindConfigurationSeal(doc);

            if (node != null)
            {
                node.Attributes[xmlConstants.xmlConstantsAttributes.attrNameChecksum].Value = "";

                doc.Save(fileName);
                string calculatedChksum = md5CalculationWithRCCode.GetCalculatedChkSum(fileName);
                WriteNewCheckSum(fileName, calculatedChksum);
            }
            else
            {
                throw new InvalidOperationException("Could not find the ConfigurationSeal node when trying to update Checksum");
            }
        }

        /// <summary>
        /// Stores a SHA-256 of the protected elements in the checksum attribute of
        /// ConfigurationSeal/ProtectedElements. The hash is taken from the in-memory document
        /// before that attribute changes. The seal's own checksum attribute is left as it was.
        /// </summary>
        public static void WriteProtectedElementsChecksum(string fileName)
        {
            XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
            doc.Load(fileName);

            var node = FindProtectedElements(doc);

            if (node != null)
            {
                string calculatedChksum = CalculateProtectedElementsChecksum(doc);
                node.Attributes[xmlConstants.xmlConstantsAttributes.attrNameChecksum].Value = calculatedChksum;
                doc.Save(fileName);
            }
            else
            {
                throw new InvalidOperationException("Could not find the ProtectedElements node when trying to update Checksum");
            }
        }

        /// <summary>
        /// Compares the seal's stored checksum to a fresh native calculation over the file on disk,
        /// using exact case-sensitive equality. A missing attribute counts as an empty string,
        /// which cannot equal the 64-character hex result.
        /// </summary>
        public static bool IsChecksumValid(string fileName)
        {
            XmlDocument doc = new XmlDocument() { PreserveWhitespace = true };
            doc.Load(fileName);

            XmlNode node = FindConfigurationSeal(doc);

            if (node != null)
            {
                string hash = node.Attributes[xmlConstants.xmlConstantsAttributes.attrNameChecksum]?.Value ?? "";
                string calculatedChksum = md5CalculationWithRCCode.GetCalculatedChkSum(fileName);
                return hash.Equals(calculatedChksum);
            }
            else
            {
                throw new InvalidOperationException("Could not find the ConfigurationSeal node when trying to update Checksum");
            }
        }

        /// <summary>
        /// Writes each protected node into a memory stream as an XML fragment, hashes those bytes
        /// with SHA-256 and formats the 32-byte hash as 64 uppercase hex characters.
        /// </summary>
        private static string CalculateProtectedElementsChecksum(XmlDocument doc)
        {
            var sha256 = SHA256.Create();
            using (var ms = new MemoryStream())
            {
                XmlWriterSettings xws = new XmlWriterSettings();
                // Fragment conformance lets the writer accept several top-level elements, one per
                // protected node, without a common root.
                xws.ConformanceLevel = ConformanceLevel.Fragment;
                xws.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                XmlWriter writer = XmlWriter.Create(ms, xws);
                GetAllProtectedElements(doc.DocumentElement, writer);
                writer.Flush();
                // Rewind so ComputeHash reads the written bytes from the start; left at the end,
                // it would hash an empty input.
                ms.Seek(0, SeekOrigin.Begin);
                return md5CalculationWithRCCode.MakeChecksumString(sha256.ComputeHash(ms));
            }
        }

        /// <summary>
        /// Walks depth-first in document order and writes a node whole when its protected attribute
        /// parses as true with bool.TryParse. So "true" and "True" count, while "1" or "yes" do
        /// not. Recursion continues below a written node, so a protected element nested in another
        /// protected element is written a second time on its own.
        /// </summary>
        private static void GetAllProtectedElements(XmlNode node, XmlWriter writer)
        {
            if (node == null)
            {
                return;
            }
            if (node.Attributes != null)
            {
                XmlAttribute protectedAttribute = node.Attributes["protected"];
                if (protectedAttribute != null)
                {
                    bool val = false;
                    if (bool.TryParse(protectedAttribute.Value, out val) && val)
                    {
                        node.WriteTo(writer);
                    }
                }
            }

            foreach (XmlNode item in node.ChildNodes)
            {
                GetAllProtectedElements(item, writer);
            }
        }

        private static XmlNode FindConfigurationSeal(XmlDocument doc)
        {
            return FindSafetyConfigCategory(doc, xmlConstants.xmlConstantsTags.tagNameConfigSealedNode);
        }

        /// <summary>
        /// Scans the seal's direct children. If several are named ProtectedElements the last one
        /// wins. Null is returned when either the seal or that child is missing.
        /// </summary>
        private static XmlNode FindProtectedElements(XmlDocument doc)
        {
            var configurationSealNode = FindConfigurationSeal(doc);

            XmlNode node = null;

            if (configurationSealNode == null)
            {
                return node;
            }

            foreach (XmlNode cfg_child_node in configurationSealNode.ChildNodes)
            {
                if (cfg_child_node.Name.Equals(xmlConstants.xmlConstantsTags.tagNameProtectedElementsNode))
                {
                    node = cfg_child_node;
                }
            }

            return node;
        }

        /// <summary>
        /// Searches doc.ChildNodes, so only the document root can match SafetyConfiguration. Among
        /// its direct children the last one with the given tag is returned. Null means no match at
        /// either level.
        /// </summary>
        private static XmlNode FindSafetyConfigCategory(XmlDocument doc, string tagName)
        {
            XmlNode safetyConfigurationNode = null;
            XmlNode foundNode = null;

            foreach (XmlNode cfg_child_node in doc.ChildNodes)
            {
                if (cfg_child_node.Name.Equals(xmlConstants.xmlConstantsTags.tagNameSafetyConfig))
                {
                    safetyConfigurationNode = cfg_child_node;
                }
            }

            if (safetyConfigurationNode != null)
            {
                foreach (XmlNode cfg_child_node in safetyConfigurationNode.ChildNodes)
                {
                    if (cfg_child_node.Name.Equals(tagName))
                    {
                        foundNode = cfg_child_node;
                    }
                }
            }

            return foundNode;
        }
    }

    public class md5CalculationWithRCCode
    {
        public static string GetCalculatedChkSum(string fileName)
        {
            // The native routine fills this 32-byte buffer, so the resulting hex string is always
            // 64 characters.
            byte[] checksum = new byte[32];

            // Call C-code here.
            // If we are running VSM2COnfigurations in a 64-bit app, we need to call the 
            // C-code operating in the 64-bit app.
            if (Environment.Is64BitProcess)
            {
                // The loaded library must match the process bitness. The 64-bit DLL is used in
                // 64-bit processes and the 32-bit one otherwise; both expose the same CalcCheckSum
                // signature.
                CalcCheckSum64.CalcCheckSum(fileName, checksum);
            }
            else
            {
                CalcCheckSum32.CalcCheckSum(fileName, checksum);
            }

            return MakeChecksumString(checksum);
        }

        private static class CalcCheckSum32
        {
            [DllImport("vsm2_crcManager.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcCheckSum(string pFileName, byte[] checksum);
        }

        private static class CalcCheckSum64
        {
            [DllImport("vsm2_crcManager_64.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int CalcCheckSum(string pFileName, byte[] checksum);
        }

        /// <summary>
        /// Formats each byte as two lowercase hex digits, then upper-cases the whole string. For
        /// example, bytes 0x0A, 0xFF give "0AFF", and an empty array gives an empty string.
        /// </summary>
        public static string MakeChecksumString(byte[] checksum)
        {
            var sb = new StringBuilder(checksum.Length * 2);
            foreach (byte b in checksum)
            {
                sb.AppendFormat("{0:x2}", b);
            }
            return sb.ToString().ToUpper();
        }
    }
}
