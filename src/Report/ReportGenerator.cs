/*
 * Produces an HTML report, and optionally zone images, from a safety configuration XML file inside
 * a private temporary folder. GenerateHtmlReport creates the folder on first use, preprocesses the
 * XML in memory with ReportPreProcessor, applies a language-specific XSLT found beside the
 * assembly and writes ReportFileName. GenerateZoneImages needs that folder, so it must follow a
 * report run; it passes the XML file and image folder to the ZoneImageGenerator built in the
 * constructor. Dispose deletes the folder and everything in it.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Xsl;

namespace VisualSafeMove2Configurations.Report
{
    public class ReportGenerator : IDisposable
    {
        private readonly string xmlFileName;
        private readonly Station station;
        private readonly Matrix4 taskFrame;
        private readonly Dictionary<int, HashSet<int>> rotatingJointsDict;

        /// <summary>
        /// Stays null until the first GenerateHtmlReport run creates the temp folder.
        /// GenerateZoneImages and Dispose both rely on it.
        /// </summary>
        private string basePath;

        /// <summary>
        /// Gets the path to the report file if the report has been generated; otherwise null
        /// </summary>
        public string ReportFileName { get; private set; }

        public ZoneImageGenerator ZoneImageGenerator { get; private set; }

        /// <summary>
        /// ImageFolderName and ReportName are relative to the temp folder and are read during
        /// generation, so change them before starting a run.
        /// </summary>
        public string ImageFolderName { get; set; } = "Images";

        public string ReportName { get; set; } = "report.html";

        public ReportGenerator(string xmlFileName, Station station, Matrix4 taskFrame, Dictionary<int, HashSet<int>> rotatingJointsDict)
        {
            this.xmlFileName = xmlFileName;
            this.station = station;
            this.taskFrame = taskFrame;
            this.rotatingJointsDict = rotatingJointsDict;

            this.ZoneImageGenerator = new ZoneImageGenerator(station, taskFrame);
        }

        /// <summary>
        /// Asynchronously generates the images for safe zones. Note that the HTML report needs to be
        /// generated before calling this method
        /// </summary>
        /// <param name="cancellationToken">A cancellation token</param>
        /// <returns></returns>
        public Task GenerateZoneImages(System.Threading.CancellationToken cancellationToken)
        {
            // This check runs before Task.Run, so the InvalidOperationException reaches the caller
            // directly rather than through the returned task.
            if (string.IsNullOrEmpty(basePath))
            {
                throw new InvalidOperationException("Cannot generate zone images before a report has been generated");
            }
            return Task.Run(() =>
            {
                string imagePath = Path.Combine(basePath, ImageFolderName);
                Directory.CreateDirectory(imagePath);

                using (Stream stream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read))
                {
                    ZoneImageGenerator.GenerateZoneImages(stream, imagePath, cancellationToken);
                }
            });
        }

        /// <summary>
        /// Generates a report in the temporary folder
        /// </summary>
        /// <param name="generateZoneImages"></param>
        public Task GenerateHtmlReport(System.Threading.CancellationToken cancellationToken, bool generateZoneImages = false)
        {
            return Task.Run(() =>
            {
                // Create a new temp directory
                try
                {
                    // The first call makes the temp folder and later calls write into it, so
                    // Dispose removes all that was written.
                    if (string.IsNullOrEmpty(basePath))
                        basePath = CreateTempDirectory();
                    ReportFileName = Path.Combine(basePath, ReportName);

                    // Get a stream to the XSLT file
                    string thisPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    string xslPath = Path.Combine(thisPath, "Report");

                    // Picks the XSLT by the RobotStudio language option. A culture with two-letter
                    // code "de" looks for ReportTransform.de.xslt in the Report folder, then falls
                    // back to ReportTransform.xslt. If neither file exists, generation fails.
                    string twoLetterlang = System.Globalization.CultureInfo.GetCultureInfo(ABB.Robotics.RobotStudio.Options.Language).TwoLetterISOLanguageName;
                    string fileName = Path.Combine(xslPath, "ReportTransform." + twoLetterlang + ".xslt");

                    if (File.Exists(fileName) == false)
                        fileName = Path.Combine(xslPath, "ReportTransform.xslt");
                    if (File.Exists(fileName) == false)
                        throw new ReportGenerationException("Unable to find XSLT file: " + fileName);

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The preprocessed XML is written to memory and rewound so the transform
                        // reads it from the start. The source file is not rewritten.
                        ReportPreProcessor.ProcessXML(xmlFileName, ms, rotatingJointsDict);
                        ms.Position = 0;

                        using (TextReader textReader = new StreamReader(ms))
                        {
                            XslCompiledTransform transform = new XslCompiledTransform();
                            transform.Load(fileName);

                            using (MemoryStream output = new MemoryStream())
                            {
                                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(textReader))
                                {
                                    // No XSLT arguments are passed. The HTML is buffered in memory
                                    // and then copied to the report file, which FileMode.Create
                                    // overwrites on each run.
                                    transform.Transform(reader, null, output);
                                    output.Position = 0;

                                    // Write the output to file
                                    using (Stream fileOutput = new FileStream(ReportFileName, FileMode.Create, FileAccess.ReadWrite))
                                    {
                                        output.CopyTo(fileOutput);
                                    }
                                }
                            }
                        }
                    }

                    // Generate zone images if wanted
                    if (generateZoneImages)
                    {
                        // This runs after the report exists because GenerateZoneImages needs
                        // basePath. Wait blocks this worker thread and raises image failures as an
                        // AggregateException, which the catch below wraps like any other error.
                        GenerateZoneImages(cancellationToken).Wait();
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including the missing-XSLT case, reaches the task as a
                    // ReportGenerationException with the original as its inner exception.
                    throw new ReportGenerationException(ex.Message, ex);
                }
            });

        }

        /// <summary>
        /// Reads systemName from the first ConfigurationSeal element that FindElements yields. An
        /// absent seal or attribute gives an empty string.
        /// </summary>
        public string GetSystemName()
        {
            var doc = System.Xml.Linq.XElement.Load(xmlFileName);
            var config = doc.FindElements("ConfigurationSeal").FirstOrDefault();

            if (config == null)
                return string.Empty;

            var att = config.GetAttribute("systemName");

            if (att == null)
                return string.Empty;

            return att.Value;
        }

        #region IDisposable implementation

        /// <summary>
        /// Deleting the temp folder removes the report and images, so ReportFileName no longer
        /// names an existing file afterwards.
        /// </summary>
        public void Dispose()
        {
            RemoveTempDirectory();
        }

        private void RemoveTempDirectory()
        {
            // Remove the temporary directory
            try
            {
                if (string.IsNullOrEmpty(basePath))
                {
                    return;
                }

                // Deletes recursively. Only IOException is caught and logged, so other exceptions,
                // such as access errors, propagate out of Dispose.
                Directory.Delete(basePath, true);
            }
            catch (IOException e)
            {
                ABB.Robotics.RobotStudio.Diagnostics.ApplicationLogger.LogException(e);
            }
        }

        #endregion

        /// <summary>
        /// Draws random names under the system temp path until one does not exist, then creates
        /// that folder.
        /// </summary>
        private static string CreateTempDirectory()
        {
            string basePath;
            do
            {
                basePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            } while (Directory.Exists(basePath));
            Directory.CreateDirectory(basePath);
            return basePath;
        }
    }
}
