/*
 * Covers saving, reading, sealing and validating configuration files. NewConfiguration builds a
 * small configuration whose seal checksums start empty, and SavedConfiguration writes it with the
 * default serializer, which fills them in. FileWith writes raw text for shapes that the serializer
 * would not produce. The tests then change bytes or elements and check ChecksumHelper's verdicts,
 * the protected-elements checksum, serialization without dynamic elements, and the schema checks
 * of the default and 1.0 serializers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;
using VisualSafeMove2Configurations;
using VisualSafeMove2Configurations.LockManager;
using VisualSafeMove2Configurations.Versions.Latest;
using VisualSafeMove2Configurations.Versions.V1_0;
using Xunit;

public class SerializerTests
{
    /// <summary>
    /// XElement lookups match on full names, so every element of a saved file must be looked up in
    /// this namespace.
    /// </summary>
    static readonly XNamespace ns = "urn:abb-robotics-safety-controller-configuration";

    internal static SafetyConfiguration NewConfiguration()
    {
        return new SafetyConfiguration
        {
            version = "1.0",
            LockInfo = new LockInformationType { lockDate = new DateTime(2026, 12, 1, 8, 0, 0), lockedBy = "operator", controllerId = "ctrl-1" },
            ValidationInfo = new ValidationInformationType(),
            ConfigurationSeal = new ConfigurationSealType
            {
                checksum = "",
                creationDate = new DateTime(2026, 12, 1, 9, 30, 0),
                systemName = "Cell 7",
                swVersion = "1.2",
                ProtectedElements = new ConfigurationSealTypeProtectedElements { checksum = "" }
            }
        };
    }

    internal static string FileWith(string text)
    {
        // GetTempFileName creates an empty file; the text then replaces its content.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    internal static string SavedConfiguration()
    {
        string path = Path.GetTempFileName();
        new DefaultSafetyConfigurationSerializer().Serialize(path, NewConfiguration());
        return path;
    }

    [Fact]
    public void SerializeSealsTheFileAndAnyOtherChangedByteBreaksTheSeal()
    {
        string path = SavedConfiguration();

        XElement seal = XElement.Load(path).Element(ns + "ConfigurationSeal");
        // Both checksums come out as exactly 64 uppercase hexadecimal characters.
        Assert.Matches("^[0-9A-F]{64}$", seal.Attribute("checksum").Value);
        Assert.Matches("^[0-9A-F]{64}$", seal.Element(ns + "ProtectedElements").Attribute("checksum").Value);
        Assert.True(ChecksumHelper.IsChecksumValid(path));

        byte[] bytes = File.ReadAllBytes(path);
        // Latin-1 maps each byte to one character, so the string index is the byte index. In "Cell
        // 7", offset 5 is the '7', which becomes '8'; changing just that one byte must break the
        // seal.
        bytes[Encoding.Latin1.GetString(bytes).IndexOf("Cell 7") + 5] = (byte)'8';
        File.WriteAllBytes(path, bytes);
        Assert.False(ChecksumHelper.IsChecksumValid(path));
    }

    [Fact]
    public void DeserializeReturnsTheSavedValues()
    {
        string path = SavedConfiguration();

        SafetyConfiguration read;
        using (Stream stream = File.OpenRead(path))
        {
            read = new DefaultSafetyConfigurationSerializer().Deserialize(stream);
        }

        // A fresh configuration supplies the expected values.
        SafetyConfiguration saved = NewConfiguration();
        Assert.Equal(saved.version, read.version);
        Assert.Equal(saved.LockInfo.lockDate, read.LockInfo.lockDate);
        Assert.Equal(saved.LockInfo.lockedBy, read.LockInfo.lockedBy);
        Assert.Equal(saved.LockInfo.controllerId, read.LockInfo.controllerId);
        Assert.NotNull(read.ValidationInfo);
        Assert.Equal(saved.ConfigurationSeal.creationDate, read.ConfigurationSeal.creationDate);
        Assert.Equal(saved.ConfigurationSeal.systemName, read.ConfigurationSeal.systemName);
        Assert.Equal(saved.ConfigurationSeal.swVersion, read.ConfigurationSeal.swVersion);
        XElement seal = XElement.Load(path).Element(ns + "ConfigurationSeal");
        // The checksums read back equal those in the file, not the empty ones the configuration
        // started with.
        Assert.Equal(seal.Attribute("checksum").Value, read.ConfigurationSeal.checksum);
        Assert.Equal(seal.Element(ns + "ProtectedElements").Attribute("checksum").Value, read.ConfigurationSeal.ProtectedElements.checksum);
    }

    [Fact]
    public void SerializeWithoutDynamicElementsIgnoresTheSealValuesAndRestoresThem()
    {
        var serializer = new DefaultSafetyConfigurationSerializer();
        SafetyConfiguration first = NewConfiguration();
        SafetyConfiguration second = NewConfiguration();
        second.ConfigurationSeal.checksum = "0AFF";
        second.ConfigurationSeal.creationDate = new DateTime(2027, 1, 2, 3, 4, 5);

        var firstBytes = new MemoryStream();
        var secondBytes = new MemoryStream();
        serializer.SerializeWithoutDynamicElements(firstBytes, first);
        serializer.SerializeWithoutDynamicElements(secondBytes, second);

        // The two configurations differ only in checksum and creation date yet give identical
        // bytes, so both values are left out. The system name is still written.
        Assert.Equal(firstBytes.ToArray(), secondBytes.ToArray());
        Assert.Contains("Cell 7", Encoding.UTF8.GetString(firstBytes.ToArray()));
        // Afterwards the caller's object holds its own seal values again.
        Assert.Equal("0AFF", second.ConfigurationSeal.checksum);
        Assert.Equal(new DateTime(2027, 1, 2, 3, 4, 5), second.ConfigurationSeal.creationDate);
    }

    [Fact]
    public void ChecksumsCanBeRewrittenAndChecked()
    {
        string path = SavedConfiguration();

        // WriteNewCheckSum writes the given text as is, so the seal no longer holds.
        // WriteNewChecksum computes a fresh value, and then it holds.
        ChecksumHelper.WriteNewCheckSum(path, "0AFF");
        Assert.Equal("0AFF", XElement.Load(path).Element(ns + "ConfigurationSeal").Attribute("checksum").Value);
        Assert.False(ChecksumHelper.IsChecksumValid(path));

        ChecksumHelper.WriteNewChecksum(path);
        Assert.True(ChecksumHelper.IsChecksumValid(path));
    }

    [Fact]
    public void TheProtectedChecksumCoversOnlyProtectedElements()
    {
        string path = Path.GetTempFileName();
        XElement configuration = XElement.Load(SavedConfiguration());
        // Adds one protected and one unprotected Limit; ElementAt 0 is the protected one because
        // it was added first.
        configuration.Element(ns + "ConfigurationSeal").Add(
            new XElement(ns + "Limit", new XAttribute("protected", "true"), new XAttribute("value", "1")),
            new XElement(ns + "Limit", new XAttribute("protected", "false"), new XAttribute("value", "1")));

        // Each call changes the shared element tree, so the calls build on one another: the
        // unprotected value stays "2" for the third call.
        string ProtectedChecksumAfter(string value, bool isProtected)
        {
            configuration.Descendants(ns + "Limit").ElementAt(isProtected ? 0 : 1).SetAttributeValue("value", value);
            configuration.Save(path);
            ChecksumHelper.WriteProtectedElementsChecksum(path);
            return XElement.Load(path).Descendants(ns + "ProtectedElements").Single().Attribute("checksum").Value;
        }

        string before = ProtectedChecksumAfter("1", true);
        Assert.Equal(before, ProtectedChecksumAfter("2", false));
        Assert.NotEqual(before, ProtectedChecksumAfter("2", true));
    }

    [Fact]
    public void AFileWithoutSealOrProtectedElementsIsRefused()
    {
        string noSeal = FileWith("<SafetyConfiguration version=\"1.0\"><Other checksum=\"\" /></SafetyConfiguration>");
        string noProtectedElements = FileWith("<SafetyConfiguration version=\"1.0\"><ConfigurationSeal checksum=\"\" /></SafetyConfiguration>");

        // Each ChecksumHelper method refuses a file without a ConfigurationSeal, even when another
        // element carries a checksum attribute. Writing the protected checksum also refuses a seal
        // without ProtectedElements.
        Assert.Throws<InvalidOperationException>(() => ChecksumHelper.WriteNewChecksum(noSeal));
        Assert.Throws<InvalidOperationException>(() => ChecksumHelper.WriteNewCheckSum(noSeal, "0AFF"));
        Assert.Throws<InvalidOperationException>(() => ChecksumHelper.IsChecksumValid(noSeal));
        Assert.Throws<InvalidOperationException>(() => ChecksumHelper.WriteProtectedElementsChecksum(noSeal));
        Assert.Throws<InvalidOperationException>(() => ChecksumHelper.WriteProtectedElementsChecksum(noProtectedElements));
    }

    [Fact]
    public void ASealedConfigurationPassesItsSchema()
    {
        // This test passes unless Validate throws.
        new DefaultSafetyConfigurationSerializer().Validate(SavedConfiguration());
    }

    [Fact]
    public void TheVersion1_0SchemaTakesFilesWithoutSwVersionOnly()
    {
        string path = Path.GetTempFileName();
        var serializer = new V1_0_SafetyConfigurationSerializer();
        serializer.Serialize(path, NewConfiguration());

        // The 1.0 serializer leaves out swVersion although the configuration sets it. Its schema
        // accepts that output and rejects the default serializer's file, which has swVersion.
        Assert.Null(XElement.Load(path).Element(ns + "ConfigurationSeal").Attribute("swVersion"));
        serializer.Validate(path);
        Assert.Throws<XmlSchemaValidationException>(() => serializer.Validate(SavedConfiguration()));
    }

    [Fact]
    public void AFileThatBreaksTheSchemaIsRefused()
    {
        string path = SavedConfiguration();
        XElement configuration = XElement.Load(path);
        // "yesterday" is not a date, so the schema must reject the file.
        configuration.Element(ns + "ConfigurationSeal").SetAttributeValue("creationDate", "yesterday");
        configuration.Save(path);
        // This file carries the schema's namespace, so the validator checks it, and the missing
        // ConfigurationSeal must then be reported.
        string noSeal = FileWith("<SafetyConfiguration xmlns=\"urn:abb-robotics-safety-controller-configuration\" version=\"1.0\" />");

        var serializer = new DefaultSafetyConfigurationSerializer();
        Assert.Throws<XmlSchemaValidationException>(() => serializer.Validate(path));
        Assert.Throws<XmlSchemaValidationException>(() => serializer.Validate(noSeal));
    }
}
