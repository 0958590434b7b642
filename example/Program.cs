// The library's example: prints a configuration file's schema version, system name and whether
// its seal holds, then writes its HTML report with zone images into an output folder.
// Usage: dotnet run --project example -- <configuration.xml> <output folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using VisualSafeMove2Configurations;
using VisualSafeMove2Configurations.LockManager;
using VisualSafeMove2Configurations.Report;

if (args.Length != 2)
{
    Console.Error.WriteLine("Usage: dotnet run --project example -- <configuration.xml> <output folder>");
    return 1;
}
string configurationFile = args[0];
string outputFolder = args[1];

Console.WriteLine("Schema version: " + SafetyConfigurationHelper.GetSafetyConfigurationVersion(configurationFile));

// The host's part: a station, a task frame at the origin, and joints 1 to 6 of each drive module
// as rotating.
var taskFrame = new Matrix4(new Vector3(0, 0, 0), Quaternion.Identity);
Dictionary<int, HashSet<int>> rotatingJoints = XElement.Load(configurationFile).Descendants()
    .Where(element => element.Name.LocalName == "DriveModuleConfiguration")
    .ToDictionary(element => (int)element.Attribute("driveModuleId"), element => new HashSet<int>(Enumerable.Range(1, 6)));

using (var generator = new ReportGenerator(configurationFile, new Station(), taskFrame, rotatingJoints))
{
    Console.WriteLine("System name: " + generator.GetSystemName());
    Console.WriteLine("Seal holds: " + ChecksumHelper.IsChecksumValid(configurationFile));

    generator.GenerateHtmlReport(CancellationToken.None, true).Wait();

    // The report lives only as long as the generator, so it is copied out before disposal.
    string reportFolder = Path.GetDirectoryName(generator.ReportFileName);
    foreach (string file in Directory.GetFiles(reportFolder, "*", SearchOption.AllDirectories))
    {
        string target = Path.Combine(outputFolder, Path.GetRelativePath(reportFolder, file));
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        File.Copy(file, target, true);
    }
    Console.WriteLine("Report written to " + Path.Combine(outputFolder, generator.ReportName));
}
return 0;
