// Stand-in for the host program's 2D export. SVGDocument writes a real SVG file of what is drawn
// on it; Exporter2d stands in for the renderer and draws nothing of the station.
namespace RobotStudio.Services.GraphicConverters.SVG
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;
    using ABB.Robotics.Math;

    public class SVGDocument : IDisposable
    {
        // Document units per model unit; the document's y axis points down.
        const double Scale = 1;
        static readonly XNamespace svgNamespace = "http://www.w3.org/2000/svg";

        readonly string fileName;
        readonly XElement root = new XElement(svgNamespace + "svg");
        XElement current;
        double minU = double.MaxValue, minV = double.MaxValue, maxU = double.MinValue, maxV = double.MinValue;

        public SVGDocument(string fileName)
        {
            this.fileName = fileName;
            current = root;
        }

        public void BeginGroup(string name)
        {
            var group = new XElement(svgNamespace + "g", new XAttribute("id", name));
            current.Add(group);
            current = group;
        }

        public void EndGroup()
        {
            current = current.Parent;
        }

        public void DrawLine(Vector3 start, Vector3 end)
        {
            current.Add(new XElement(svgNamespace + "path", new XAttribute("d", "M " + ToDocument(start) + " L " + ToDocument(end))));
        }

        public void EndDocument()
        {
            root.SetAttributeValue("viewBox", string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", minU, minV, maxU - minU, maxV - minV));
            root.Save(fileName);
        }

        public void Dispose()
        {
        }

        string ToDocument(Vector3 point)
        {
            double u = Scale * point.x;
            // 0 - y rather than -y, so that y = 0 is written as 0 and not as -0.
            double v = 0 - Scale * point.y;
            minU = Math.Min(minU, u);
            minV = Math.Min(minV, v);
            maxU = Math.Max(maxU, u);
            maxV = Math.Max(maxV, v);
            return u.ToString(CultureInfo.InvariantCulture) + " " + v.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace RobotStudio.Services.GraphicConverters.Support2d
{
    using System.Threading;
    using ABB.Robotics.RobotStudio.Stations;
    using RobotStudio.Services.GraphicConverters.SVG;

    public enum Viewpoint
    {
        Top
    }

    public class Export2dSettings
    {
        public double FloorHeight { get; set; }

        public bool IncludeInvisible { get; set; }

        public bool OnlyFloor { get; set; }

        public Viewpoint Viewpoint { get; set; }
    }

    public class Exporter2d
    {
        public Exporter2d(SVGDocument document, Export2dSettings settings)
        {
        }

        public void ExportStation(Station station, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
        }
    }
}
