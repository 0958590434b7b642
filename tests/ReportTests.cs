/*
 * Drives the report generator end to end against sample.xml, which sits next to the test assembly.
 * The tests cover the HTML content and its order, the zone SVG files and their relative links, the
 * preconditions and messages for zone images, the system name, cleanup on Dispose and how failures
 * surface. NewGenerator makes each generator with the same joint map, and most tests dispose it so
 * the folders it wrote are removed. Two tests change process-wide state, Options.Language and the
 * stylesheet file, and restore it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using VisualSafeMove2Configurations.Report;
using Xunit;

// The tests of one class run one after another, so those that change the language or move the
// stylesheet don't disturb the others.
public class ReportTests
{
    /// <summary>
    /// Resolved from the test assembly's folder, so the sample is found whatever the runner's
    /// working directory.
    /// </summary>
    static readonly string sample = Path.Combine(AppContext.BaseDirectory, "sample.xml");
    /// <summary>
    /// An origin frame without rotation is the kind that zone images accept; a rotated one is
    /// refused further down.
    /// </summary>
    static readonly Matrix4 taskFrame = new Matrix4(new Vector3(0, 0, 0), Quaternion.Identity);
    /// <summary>
    /// Paths in the written images are found by full name, and SVGDocument puts its elements in
    /// this namespace.
    /// </summary>
    static readonly XNamespace svg = "http://www.w3.org/2000/svg";

    // Drive module 1 has rotating joints 1 to 6; drive module 2 is left out, so all its joints
    // count as linear.
    static ReportGenerator NewGenerator(string file, Station station, Matrix4 frame)
    {
        return new ReportGenerator(file, station, frame, new Dictionary<int, HashSet<int>> { [1] = new HashSet<int> { 1, 2, 3, 4, 5, 6 } });
    }

    /// <summary>
    /// A null file means the sample. It gets a new station and the unrotated task frame.
    /// </summary>
    static ReportGenerator NewGenerator(string file = null)
    {
        return NewGenerator(file ?? sample, new Station(), taskFrame);
    }

    static void AssertInOrder(string text, params string[] parts)
    {
        int position = 0;
        foreach (string part in parts)
        {
            // Each search starts where the previous part began, not where it ended, so the parts
            // must appear in order but may overlap. For example, "ab" then "b" in "ab" finds
            // positions 0 and 1.
            position = text.IndexOf(part, position, StringComparison.Ordinal);
            Assert.True(position >= 0, part + " is missing or out of order");
        }
    }

    [Fact]
    public async Task TheReportShowsTheConfigurationAsThePreprocessorPreparedIt()
    {
        // No German stylesheet ships, so the neutral one is taken.
        Options.Language = "de";
        try
        {
            using (var generator = NewGenerator())
            {
                await generator.GenerateHtmlReport(CancellationToken.None);
                string html = File.ReadAllText(generator.ReportFileName);

                Assert.Contains("System name: Cell 7", html);
                // The unit attributes carry the host's active units, split into linear and
                // rotating.
                Assert.Contains("_LengthUnitLinear_=\"mm\" _LengthUnitRotating_=\"deg\" _VelocityUnitLinear_=\"mm/s\" _VelocityUnitRotating_=\"deg/s\"", html);
                // These checks pin the prepared text: expressions appear written out in full, and
                // bothPressed must not appear anywhere in the output.
                Assert.Contains("expression=\"NOT((Button1 AND Button2))\" name=\"released\"", html);
                Assert.Contains("expression=\"Stop := ZoneViolated OR RangeViolated\" name=\"stop\"", html);
                Assert.DoesNotContain("bothPressed", html);
                // A quaternion with q1 = q4 = 0.7071068 and q2 = q3 = 0 turns the x axis to (0, 1,
                // 0). EulerZYX then gives z = atan2(1, 0) = 1.5707963 and x = 0, which match the
                // expected _zr_ and _xr_ values.
                Assert.Contains("q4=\"0.7071068\" _xr_=\"0\"", html);
                Assert.Contains("_zr_=\"1.5707963", html);
                Assert.Contains("jointId=\"7\" lowerLimit=\"0\" upperLimit=\"2000\" _IsLinear_=\"true\"", html);
                Assert.Contains("jointId=\"1\" lowerLimit=\"0\" upperLimit=\"4000\" _IsLinear_=\"true\"", html);
                // Exactly two _IsLinear_ marks means none of drive module 1's joints 1 to 6 was
                // marked.
                Assert.Equal(2, Regex.Matches(html, "_IsLinear_").Count);
                // Supervisions and safety functions stand under their zones and ranges.
                AssertInOrder(html, "name=\"Cell\"", "name=\"StayInCell\"", "name=\"Table\"", "name=\"SlowOverTable\"", "name=\"ArmRange\"", "name=\"ArmLimits\"",
                    "name=\"Track\"", "name=\"TrackRange\"", "name=\"TrackLimits\"", "name=\"StopOutsideTrack\"");
            }
        }
        finally
        {
            // Restores English even if an assertion failed, so later tests see the usual language.
            Options.Language = "en";
        }
    }

    [Fact]
    public async Task ZoneImagesShowEachZoneWithTheTaskFrame()
    {
        using (var generator = NewGenerator())
        {
            // Passing true writes zone images with the report, into an Images folder beside it.
            await generator.GenerateHtmlReport(CancellationToken.None, true);
            string folder = Path.GetDirectoryName(generator.ReportFileName);
            string images = Path.Combine(folder, "Images");

            // The report shows each zone's picture by its path relative to the report.
            string[] sources = Regex.Matches(File.ReadAllText(generator.ReportFileName), "<img src=\"([^\"]*)\"").Select(match => match.Groups[1].Value).ToArray();
            // There is one picture per zone, in a numbered subfolder, listed in the order the
            // zones appear in the report.
            Assert.Equal(new[] { "Images/1/Cell.svg", "Images/1/Table.svg", "Images/2/Track.svg" }, sources);
            Assert.All(sources, source => Assert.True(File.Exists(Path.Combine(folder, source))));

            // Besides one file per zone, each numbered folder also holds a StationSvg.svg. The
            // names are sorted because Directory.GetFiles does not promise an order.
            Assert.Equal(new[] { "Cell.svg", "StationSvg.svg", "Table.svg" }, Directory.GetFiles(Path.Combine(images, "1")).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "StationSvg.svg", "Track.svg" }, Directory.GetFiles(Path.Combine(images, "2")).Select(Path.GetFileName).OrderBy(name => name));

            XElement cell = XElement.Load(Path.Combine(images, "1", "Cell.svg"));
            List<XElement> paths = cell.Descendants(svg + "path").ToList();
            // The blue path is the zone outline, followed by the red and green axes of the task
            // frame.
            Assert.Equal(new[] { "blue", "red", "green" }, paths.Select(path => (string)path.Attribute("stroke")));
            // SVGDocument writes v as 0 - y, so the outline's 500 and -800 come from model y
            // values of -500 and 800.
            Assert.Equal("M -1000 500 L 1500 500 L 1500 -800 L -1000 -800 L -1000 500", (string)paths[0].Attribute("d"));
            // The axes start at the task frame's origin, written as "0 0" because 0 - 0 gives 0
            // rather than -0.
            Assert.All(paths.Skip(1), axis => Assert.StartsWith("M 0 0 L ", (string)axis.Attribute("d")));
            double[] viewBox = cell.Attribute("viewBox").Value.Split(' ').Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
            // The viewBox is min-u, min-v, width and height, and must enclose the outline. For
            // example, minU <= -1000 and minU + width >= 1500.
            Assert.True(viewBox[0] <= -1000 && viewBox[1] <= -800 && viewBox[0] + viewBox[2] >= 1500 && viewBox[1] + viewBox[3] >= 500);
        }
    }

    [Fact]
    public async Task ZoneImagesAreRefusedAsTheGeneratorSays()
    {
        using (var generator = NewGenerator())
        {
            // Zone images need a report first. After one report they can be made once, and a
            // second call is refused with the message AlreadyGenerated.
            await Assert.ThrowsAsync<InvalidOperationException>(() => generator.GenerateZoneImages(CancellationToken.None));
            await generator.GenerateHtmlReport(CancellationToken.None);
            await generator.GenerateZoneImages(CancellationToken.None);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(generator.ReportFileName), "Images", "2", "Track.svg")));
            var again = await Assert.ThrowsAsync<InvalidOperationException>(() => generator.GenerateZoneImages(CancellationToken.None));
            Assert.Equal("AlreadyGenerated", again.Message);
        }

        // This is a 90-degree turn about z. It and a null station are each refused, wrapped in
        // ReportGenerationException, with a message naming the reason.
        var rotated = new Matrix4(new Vector3(0, 0, 0), new Quaternion(0.7071068, 0, 0, 0.7071068));
        foreach (var (generator, reason) in new[] { (NewGenerator(sample, null, taskFrame), "InvalidStation"), (NewGenerator(sample, new Station(), rotated), "InvalidTaskFrameRotation") })
        {
            using (generator)
            {
                var refused = await Assert.ThrowsAsync<ReportGenerationException>(() => generator.GenerateHtmlReport(CancellationToken.None, true));
                Assert.Contains(reason, refused.Message);
            }
        }
    }

    [Fact]
    public void TheSystemNameIsTheSealsOrEmpty()
    {
        // The seal has no systemName attribute, so the name must come back as an empty string
        // rather than null.
        string unnamed = SerializerTests.FileWith("<SafetyConfiguration><ConfigurationSeal checksum=\"\" /></SafetyConfiguration>");

        Assert.Equal("Cell 7", NewGenerator().GetSystemName());
        Assert.Equal("", NewGenerator(unnamed).GetSystemName());
    }

    [Fact]
    public async Task DisposeRemovesAllThatTheReportsWrote()
    {
        var generator = NewGenerator();
        await generator.GenerateHtmlReport(CancellationToken.None);
        // Each report's folder is captured right after it is written. Both must be gone after
        // Dispose, so disposal removes the earlier report's output as well as the latest.
        string first = Path.GetDirectoryName(generator.ReportFileName);
        await generator.GenerateHtmlReport(CancellationToken.None, true);
        string second = Path.GetDirectoryName(generator.ReportFileName);
        Assert.True(File.Exists(generator.ReportFileName));

        generator.Dispose();

        Assert.False(Directory.Exists(first));
        Assert.False(Directory.Exists(second));
    }

    [Fact]
    public async Task FailuresSurfaceAsReportGenerationException()
    {
        string unknownZone = Path.GetTempFileName();
        XElement configuration = XElement.Load(sample);
        // Points a supervision at zone id 9, which the test expects the sample not to contain; the
        // failure must reach the caller as ReportGenerationException.
        configuration.Descendants().First(element => element.Name.LocalName == "ToolPositionSupervision").SetAttributeValue("safeZoneId", "9");
        configuration.Save(unknownZone);
        using (var generator = NewGenerator(unknownZone))
        {
            await Assert.ThrowsAsync<ReportGenerationException>(() => generator.GenerateHtmlReport(CancellationToken.None));
        }

        // The stylesheet is looked up in a Report folder beside the library assembly. Moving it
        // away must give a message starting "Unable to find XSLT file", and the finally block
        // moves it back so other tests still find it.
        string stylesheet = Path.Combine(Path.GetDirectoryName(typeof(ReportGenerator).Assembly.Location), "Report", "ReportTransform.xslt");
        File.Move(stylesheet, stylesheet + ".away");
        try
        {
            using (var generator = NewGenerator())
            {
                var missing = await Assert.ThrowsAsync<ReportGenerationException>(() => generator.GenerateHtmlReport(CancellationToken.None));
                Assert.StartsWith("Unable to find XSLT file", missing.Message);
            }
        }
        finally
        {
            File.Move(stylesheet + ".away", stylesheet);
        }
    }
}
