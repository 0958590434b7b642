/*
 * Rewrites a safety configuration XML file into a report-friendly tree before the XSLT runs.
 * ProcessXML loads the file and adds unit attributes to SafetyConfiguration. It flags joints
 * outside the rotating-joint set as linear and replaces PreLogic and PostLogic operation lists
 * with one expression element per kept operation. Each DriveModuleConfiguration is then regrouped
 * so supervisions and safety functions sit under the zone or range whose id they reference.
 * Quaternion attributes also gain Euler ZYX companions. Added attributes use underscore-wrapped
 * names, and the result goes to the caller's stream, leaving the input file unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;
using ABB.Robotics.RobotStudio.Quantity;
using ABB.Robotics.Math;
using System.Xml.Xsl;

namespace VisualSafeMove2Configurations.Report
{
    public static class ReportPreProcessor
    {
        /// <summary>
        /// This is the qualified name of the generated expression elements, in the same namespace
        /// as the latest configuration schema types.
        /// </summary>
        static XName ExpressionName = XName.Get("_Expression_", "urn:abb-robotics-safety-controller-configuration");

        public static void ProcessXML(string xmlFileName, Stream outputStream, Dictionary<int, HashSet<int>> rotatingJointsDict)
        {
            XElement doc = XElement.Load(xmlFileName);

            AddUnits(doc);

            MarkLinearJoints(doc, rotatingJointsDict);

            // Translate FuncCL, to ease the work from the XSLT transform
            CreateCLExpressions(doc);

            // For all safety configurations...
            foreach (XElement safetyConfig in doc.FindElements("DriveModuleConfiguration"))
            {
                ProcessXMLPerDriveModule(safetyConfig);
            }
            doc.Save(outputStream);
        }

        /// <summary>
        /// Both id lookups are built before anything moves. The quaternion pass runs last, so it
        /// also reaches supervisions and functions already regrouped under their zones and ranges.
        /// </summary>
        private static void ProcessXMLPerDriveModule(XElement element)
        {
            // Get all safe zones and sort them by their ID
            Dictionary<int, XElement> zones = element.FindElementsOrderById("SafeZone", "id");

            // Also get the safe ranges and have them ordered by their ID
            Dictionary<int, XElement> ranges = element.FindElementsOrderById("SafeRange", "id");

            // Move all TPOs to the Dynamic Zone they belong to
            MoveTPOToZone(element, zones);

            // Move all APOs to the Axis Position Supervision that they belong
            // to
            MoveAPOToRange(element, ranges);

            MoveSafetyFunctionsToSpatialConstraint(element, zones, ranges);

            // Convert Quaternion to Euler ZYX
            ConvertQuaternionToEulerZYX(element);
        }

        /// <summary>
        /// Recurses through the whole tree. At each PreLogic or PostLogic element, matched
        /// case-insensitively, the child operations are replaced by one Expression element per
        /// operation kept.
        /// </summary>
        private static void CreateCLExpressions(XElement element)
        {
            // Add Expression elements
            if (element.Name.LocalName.Equals("PreLogic", StringComparison.InvariantCultureIgnoreCase) ||
                element.Name.LocalName.Equals("PostLogic", StringComparison.InvariantCultureIgnoreCase))
            {
                // TryMerge is tried on every ordered pair of operations, including each operation
                // paired with itself. Whenever a pair merges, the second operation's result name
                // is marked for removal.
                List<Operation> operations = element.Elements().Select(operationElement => new Operation(operationElement)).ToList();

                // Keep track of operations to remove
                List<string> operationsToRemove = operations
                    .SelectMany(operation => operations, (operation, otherOperation) => new { operation, otherOperation })
                    .Where(a => a.operation.TryMerge(a.otherOperation))
                    .Select(a => a.otherOperation.Result.Name)
                    .ToList();

                // Removal is by result name, so every operation sharing a marked name is dropped,
                // not only the one that merged.
                operations.RemoveAll(x => operationsToRemove.Contains(x.Result.Name));

                // Remove all the current elements in the FunctionList
                element.Elements().Remove();

                // Add all operations as Expression elements
                foreach (Operation operation in operations)
                {
                    element.Add(
                        new XElement(ExpressionName,
                            new XAttribute("expression", operation.ToString()),
                            new XAttribute("name", operation.Name)));
                }
            }

            // Call recursive for all child elements
            foreach (XElement child in element.Elements().ToList())
            {
                CreateCLExpressions(child);
            }
        }

        /// <summary>
        /// For any element with a q1 attribute (any letter case), reads q1 to q4 with
        /// GetAttributeDouble. It then adds _xr_, _yr_ and _zr_ from the quaternion's EulerZYX and
        /// recurses into all children.
        /// </summary>
        private static void ConvertQuaternionToEulerZYX(XElement element)
        {
            // Convert if we have a quaternion
            if (element.Attributes().Any(a => a.Name.LocalName.Equals("q1", StringComparison.InvariantCultureIgnoreCase)))
            {
                double q1 = element.GetAttributeDouble("q1");
                double q2 = element.GetAttributeDouble("q2");
                double q3 = element.GetAttributeDouble("q3");
                double q4 = element.GetAttributeDouble("q4");

                Quaternion q = new Quaternion(q1, q2, q3, q4);

                element.Add(new XAttribute("_xr_", q.EulerZYX.x));
                element.Add(new XAttribute("_yr_", q.EulerZYX.y));
                element.Add(new XAttribute("_zr_", q.EulerZYX.z));
            }

            foreach (XElement child in element.Elements())
            {
                ConvertQuaternionToEulerZYX(child);
            }
        }

        /// <summary>
        /// Moves ASPs in ASPC into the range defined in the safeRangeId
        /// attribute
        /// </summary>
        /// <param name="element">The DSC element</param>
        private static void MoveAPOToRange(XElement element, Dictionary<int, XElement> ranges)
        {
            foreach (XElement aspElement in element.FindElements("AxisPositionSupervision"))
            {
                int id = aspElement.GetAttributeInt("safeRangeId");

                // Each supervision is detached and appended to the SafeRange with the same id. A
                // safeRangeId with no such range throws KeyNotFoundException.
                aspElement.Remove();
                ranges[id].Add(aspElement);
            }
        }

        /// <summary>
        /// Moves all TPOs in DZC into the zone defined in the safeZoneId
        /// attribute
        /// </summary>
        /// <param name="element">The DSC element</param>
        private static void MoveTPOToZone(XElement element, Dictionary<int, XElement> zones)
        {
            foreach (XElement dspElement in element.FindElements("ToolPositionSupervision"))
            {
                int id = dspElement.GetAttributeInt("safeZoneId");

                // Each supervision is detached and appended under the SafeZone with the matching
                // id. An unknown safeZoneId throws KeyNotFoundException.
                dspElement.Remove();
                zones[id].Add(dspElement);
            }
        }

        private static void MoveSafetyFunctionsToSpatialConstraint(XElement element, Dictionary<int, XElement> zones, Dictionary<int, XElement> ranges)
        {
            MoveSafetyFunctionsToSpatialConstraint(element, zones, "InsideZone");
            MoveSafetyFunctionsToSpatialConstraint(element, ranges, "InsideRange");
        }

        private static void MoveSafetyFunctionsToSpatialConstraint(XElement element, Dictionary<int, XElement> spatialConstraints, string expressionName)
        {
            foreach (XElement zoneElement in element.FindElements(expressionName))
            {
                int id = zoneElement.GetAttributeInt("id");

                // The safety function is the grandparent of the InsideZone or InsideRange
                // reference. That whole function moves under the zone or range whose id matches,
                // and an unmatched id throws KeyNotFoundException.
                XElement safetyFunction = zoneElement.Parent.Parent;

                safetyFunction.Remove();
                spatialConstraints[id].Add(safetyFunction);
            }
        }

        /// <summary>
        /// Unit names come from RobotStudio's active measuring units, except acceleration, which is
        /// always labelled mm/s^2 and deg/s^2. Without a SafetyConfiguration element, preprocessing
        /// stops with ArgumentException.
        /// </summary>
        private static void AddUnits(XElement element)
        {
            XElement safetyConfiguration = element.FindElements("SafetyConfiguration").FirstOrDefault();
            if (safetyConfiguration == null)
            {
                throw new ArgumentException();
            }

            safetyConfiguration.Add(new XAttribute("_LengthUnitLinear_", Length.ActiveMeasuringUnit.Name));
            safetyConfiguration.Add(new XAttribute("_LengthUnitRotating_", Angle.ActiveMeasuringUnit.Name));
            safetyConfiguration.Add(new XAttribute("_VelocityUnitLinear_", Velocity.ActiveMeasuringUnit.Name));
            safetyConfiguration.Add(new XAttribute("_VelocityUnitRotating_", AngularVelocity.ActiveMeasuringUnit.Name));
            safetyConfiguration.Add(new XAttribute("_AccelerationUnitLinear_", "mm/s^2"));
            safetyConfiguration.Add(new XAttribute("_AccelerationUnitRotating_", "deg/s^2"));
        }

        /// <summary>
        /// A drive module missing from the dictionary gets an empty set, so all of its joints are
        /// marked linear.
        /// </summary>
        private static void MarkLinearJoints(XElement element, Dictionary<int, HashSet<int>> rotatingJointsDict)
        {
            foreach (XElement ssc in element.FindElements("DriveModuleConfiguration"))
            {
                int driveModuleId = ssc.GetAttributeInt("driveModuleId");

                HashSet<int> rotatingJoints;
                if (!rotatingJointsDict.TryGetValue(driveModuleId, out rotatingJoints))
                {
                    rotatingJoints = new HashSet<int>();
                }

                MarkLinearJoints(ssc, rotatingJoints);
            }
        }

        /// <summary>
        /// Adds _IsLinear_="true" to any element whose jointId is not in the set. For example, with
        /// set {1, 2, 3}, jointId 4 is marked and jointId 2 is not. A non-integer jointId throws
        /// FormatException from int.Parse.
        /// </summary>
        private static void MarkLinearJoints(XElement element, HashSet<int> rotatingJoints)
        {
            XAttribute jointIdAttribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals("jointId", StringComparison.InvariantCultureIgnoreCase));
            if (jointIdAttribute != null)
            {
                int jointId = int.Parse(jointIdAttribute.Value);
                if (!rotatingJoints.Contains(jointId))
                {
                    element.Add(new XAttribute("_IsLinear_", "true"));
                }
            }

            foreach (XElement child in element.Elements())
            {
                MarkLinearJoints(child, rotatingJoints);
            }
        }
    }
}
