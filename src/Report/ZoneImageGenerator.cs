/*
 * Draws each safe zone of a safety configuration as a top-down SVG over an exported picture of the
 * station. For each DriveModuleConfiguration, it exports the station once into a folder named by
 * the drive module id, together with a marker group that holds a 100 by 100 reference line. It
 * reads that line back to get the world-to-SVG scale and offset. Then, for each SafeZone, it
 * replaces the group's contents with the zone polygon and the task frame axes, enlarges the
 * viewBox and saves a copy named after the zone. A generator can run only once, because it marks
 * itself as already generated.
 */
namespace VisualSafeMove2Configurations.Report {
  using System;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Threading;
  using System.Xml.Linq;
  using ABB.Robotics.Math;
  using ABB.Robotics.RobotStudio.Stations;
  using RobotStudio.Services.GraphicConverters.Support2d;
  using RobotStudio.Services.GraphicConverters.SVG;

  public class ZoneImageGenerator {
    /// <summary>
    /// This id marks the group that first holds the reference line and later holds each zone
    /// drawing.
    /// </summary>
    static string zoneSvgGroupName = "__SAFEMOVE_SafeZone_GROUP__";
    /// <summary>
    /// Zone paths are created in the SVG namespace so that they are proper SVG elements inside the
    /// loaded document.
    /// </summary>
    static XName pathXName = XName.Get("path", "http://www.w3.org/2000/svg");
    static XName strokeXName = XName.Get("stroke");
    static XName fillXName = XName.Get("fill");
    static XName fillOpacityXName = XName.Get("fill-opacity");
    static XName strokeWidthXName = XName.Get("stroke-width");
    static XName dXName = XName.Get("d");
    static XName strokeDasharrayXName = XName.Get("stroke-dasharray");

    Station station;
    Matrix4 taskFrame;

    public bool CanGenerateImages => CanGenerateImageReason == CanGenerateZoneImagesReasons.Yes;
    public CanGenerateZoneImagesReasons CanGenerateImageReason {
      get;
      private set;
    }
    public ZoneImageGenerator(Station station, Matrix4 taskFrame) {
      this.station = station;
      this.taskFrame = taskFrame;
      // The rotation check runs after the station check, so when both fail the reported reason is
      // the rotation.
      CanGenerateImageReason = CanGenerateZoneImagesReasons.Yes;
      if (station == null)
        CanGenerateImageReason = CanGenerateZoneImagesReasons.InvalidStation;

      // At the moment we only support task frames with 0 rotation
      if (!taskFrame.EulerZYX.AlmostEquals(default(Vector3)))
        CanGenerateImageReason = CanGenerateZoneImagesReasons.InvalidTaskFrameRotation;
    }

    internal void GenerateZoneImages(Stream xmlStream, String folderPath, CancellationToken cancellationToken) {
      // This also throws on a second call, because a successful run sets the reason to
      // AlreadyGenerated.
      if (CanGenerateImages == false)
        throw new InvalidOperationException(CanGenerateImageReason.ToString());
      var safetyConfigXml = XElement.Load(xmlStream);
      var driveConfigurations = safetyConfigXml.FindElements("DriveModuleConfiguration");

      foreach (var driveConfiguration in driveConfigurations) {
        GenerateZoneImagesPerDriveModule(driveConfiguration, folderPath, cancellationToken);
      }
      CanGenerateImageReason = CanGenerateZoneImagesReasons.AlreadyGenerated;
    }

    void GenerateZoneImagesPerDriveModule(XElement element, String folderPath, CancellationToken cancellationToken) {
      var driveModuleId = element.GetAttribute("driveModuleId");
      folderPath = Path.Combine(folderPath, driveModuleId.Value);
      if (!Directory.Exists(folderPath))
        Directory.CreateDirectory(folderPath);
      String stationSvgPath = Path.Combine(folderPath, "StationSvg.svg");
      var zones = element.FindElements("SafeZone");
      if (zones.Any()) {
        // CreateStationSVG returns false only when there is no station. Drive modules without
        // zones get a folder but no station export.
        bool stationSvgCreated = CreateStationSVG(stationSvgPath, cancellationToken);
        if (stationSvgCreated == false)
          return;
        cancellationToken.ThrowIfCancellationRequested();
        XElement stationSvgXml = XElement.Load(stationSvgPath);
        // This attribute object belongs to the loaded document, so setting its value changes the
        // viewBox of every file saved afterwards.
        var viewBoxAttribute = stationSvgXml.FindElements("svg").First().GetAttribute("viewBox");
        var viewBox = new ViewBox(viewBoxAttribute.Value);
        var zoneSvgGroup = stationSvgXml.FindElementsById("g", "id", zoneSvgGroupName).First();
        // The scale has to be read here, while the group still holds the reference line, because
        // GenerateZoneImage clears the group.
        var scaleSettings = new SVGScaleSettings(zoneSvgGroup);
        foreach (var zone in zones) {
          cancellationToken.ThrowIfCancellationRequested();
          var zoneName = zone.GetAttribute("name");
          // The base viewBox is passed every time, so each zone image is enlarged only for its own
          // zone and does not grow from earlier zones.
          var updatedViewBox = GenerateZoneImage(zoneSvgGroup, zone, scaleSettings, viewBox);
          viewBoxAttribute.SetValue(updatedViewBox.ToString());
          // The same document is saved once per zone, and each save contains only the current
          // zone's drawing.
          stationSvgXml.Save(Path.Combine(folderPath, zoneName.Value + ".svg"));
        }
      }
    }



    /// <summary>
    ///  Generates zone image svg and updates the provided viewBox with the correct updated values.
    ///  </summary>
    ///  <returns> The updated viewBox</returns > 
    ViewBox GenerateZoneImage(XElement zoneSvgGroup, XElement zone, SVGScaleSettings scaleSettings, ViewBox viewBox) {
      // Removes both the reference line and the previous zone's drawing.
      zoneSvgGroup.RemoveNodes();
      var points = zone.FindElements("Point").ToList();
      int count = points.Count;
      XElement zonePath = new XElement(pathXName, null);
      zonePath.SetAttributeValue(strokeXName, "blue");
      zonePath.SetAttributeValue(fillXName, "blue");
      zonePath.SetAttributeValue(fillOpacityXName, "0.2");
      zonePath.SetAttributeValue(strokeWidthXName, "5");

      // Starting from the extreme double values lets the first point set both corners of the
      // bounding box.
      Vector2 bbMax = new Vector2(double.MinValue, double.MinValue);
      Vector2 bbMin = new Vector2(double.MaxValue, double.MaxValue);

      StringBuilder pathStringBuilder = new StringBuilder();
      // One extra step closes the outline: with three points, the indices are 0, 1, 2, 0.
      for (int i = 0; i < count + 1; i++) {
        var currentPoint = points[i % count];
        // Points are relative to the task frame, and only its translation is added, because the
        // constructor accepts only frames without rotation.
        double xOffset = taskFrame.Translation.x + currentPoint.GetAttributeDouble("x");
        double yOffset = taskFrame.Translation.y + currentPoint.GetAttributeDouble("y");

        pathStringBuilder.Append(i == 0 ? "M " : " L ");
        pathStringBuilder.Append(scaleSettings.DocX(xOffset));
        pathStringBuilder.Append(" ");
        pathStringBuilder.Append(scaleSettings.DocY(yOffset));

        // These are the same values that DocX and DocY format, kept as numbers so they can feed
        // the bounding box.
        double x = scaleSettings.TransformX(xOffset);
        double y = scaleSettings.TransformY(yOffset);
        bbMax.u = Math.Max(bbMax.u, x);
        bbMax.v = Math.Max(bbMax.v, y);
        bbMin.u = Math.Min(bbMin.u, x);
        bbMin.v = Math.Min(bbMin.v, y);
      }
      zonePath.SetAttributeValue(dXName, pathStringBuilder.ToString());
      zoneSvgGroup.Add(zonePath);
      var resultViewBox = viewBox.IncludeBoundingBox(bbMax, bbMin);
      // The axes are drawn after the viewBox is enlarged, so their length follows the final view
      // size.
      DrawTaskFrame(zoneSvgGroup, scaleSettings, resultViewBox);
      return resultViewBox;
    }

    void DrawTaskFrame(XElement zoneSvgGroup, SVGScaleSettings scaleSettings, ViewBox viewBox) {
      double relativeDisplayScale = 0.05;
      // The axes are 5% of the shorter viewBox side, so a 2000 by 1000 view gets axes 50 units
      // long.
      double displayLength = Math.Min(viewBox.Width * relativeDisplayScale, viewBox.Height * relativeDisplayScale);

      Vector3 uvTranslation = new Vector3(scaleSettings.TransformX(taskFrame.Translation.x), scaleSettings.TransformY(taskFrame.Translation.y), 0);
      Vector3 xvRotated = new Vector3(taskFrame.x.x, taskFrame.x.y, 0);
      xvRotated.Normalize();
      // The direction vector is not scaled; only the sign of the scale factor applies, so a
      // negative factor reverses the axis on screen. With zero rotation, the axis runs along a
      // single SVG direction.
      var uxPoint2d = uvTranslation + Math.Sign(scaleSettings.ScaleFactorX) * displayLength * xvRotated;

      Vector3 yvRotated = new Vector3(taskFrame.y.x, taskFrame.y.y, 0);
      yvRotated.Normalize();
      var uyPoint2d = uvTranslation + Math.Sign(scaleSettings.ScaleFactorY) * displayLength * yvRotated;
      XElement xLine = new XElement(pathXName, null);
      xLine.SetAttributeValue(strokeXName, "red");
      xLine.SetAttributeValue(strokeWidthXName, "5");
      xLine.SetAttributeValue(dXName, "M " + scaleSettings.FormatValue(uvTranslation.x) + " " + scaleSettings.FormatValue(uvTranslation.y) + " L " + scaleSettings.FormatValue(uxPoint2d.x) + " " + scaleSettings.FormatValue(uxPoint2d.y));
      zoneSvgGroup.Add(xLine);
      XElement yLine = new XElement(pathXName, null);
      yLine.SetAttributeValue(strokeXName, "green");
      yLine.SetAttributeValue(strokeWidthXName, "5");
      yLine.SetAttributeValue(dXName, "M " + scaleSettings.FormatValue(uvTranslation.x) + " " + scaleSettings.FormatValue(uvTranslation.y) + " L " + scaleSettings.FormatValue(uyPoint2d.x) + " " + scaleSettings.FormatValue(uyPoint2d.y));
      zoneSvgGroup.Add(yLine);
    }

    bool CreateStationSVG(string fileName, CancellationToken cancellationToken) {
      if (station == null)
        return false;

      using (var svgDocument = new SVGDocument(fileName)) {
        var settings = new Export2dSettings {
          FloorHeight = 0.05,
          IncludeInvisible = false,
          OnlyFloor = false,
          Viewpoint = default(Viewpoint)
        };
        // The export honors the cancellation token, so a cancelled run stops here.
        new Exporter2d(svgDocument, settings).ExportStation(station, cancellationToken);
        svgDocument.BeginGroup(zoneSvgGroupName);
        // This line goes from world (0,0) to (100,100). SVGScaleSettings reads its exported
        // endpoints back to recover how the exporter maps world coordinates.
        svgDocument.DrawLine(new Vector3(0, 0, 0), new Vector3(100, 100, 0));
        svgDocument.EndGroup();
        svgDocument.EndDocument();
      }
      return true;
    }

    class SVGScaleSettings {
      public double ScaleFactorX { get; }
      public double ScaleFactorY { get; }
      public double OffsetX { get; }
      public double OffsetY { get; }

      /// <summary>
      /// Uses the path that represents the zone plane to compute the SVG scale factor and offset that are used to translate between task frame and viewbox coordinates.
      /// </summary> 
      /// <param name="zoneSvgGroup"> The parent xml element of the path that is used for computing the SVG scale factor and offset.</param>      
      public SVGScaleSettings(XElement zoneSvgGroup) {
        // The path data must be space-separated as "M u1 v1 L u2 v2", so that the numbers sit at
        // indices 1, 2, 4 and 5.
        var d = zoneSvgGroup.FindElements("path").First().GetAttribute("d").Value.Split(' ');
        double u1 = double.Parse(d[1], CultureInfo.InvariantCulture);
        double v1 = double.Parse(d[2], CultureInfo.InvariantCulture);
        double u2 = double.Parse(d[4], CultureInfo.InvariantCulture);
        double v2 = double.Parse(d[5], CultureInfo.InvariantCulture);
        OffsetX = u1;
        OffsetY = v1;
        // Dividing by 100 reflects the reference line's length on each axis. For example, if the
        // path data is "M 10 20 L 60 -30", the offset is (10, 20) and the scale is (0.5, -0.5).
        ScaleFactorX = (u2 - OffsetX) / 100;
        ScaleFactorY = (v2 - OffsetY) / 100;
      }
      public double TransformX(double x) {
        // By construction, TransformX(0) gives u1 and TransformX(100) gives u2.
        return OffsetX + ScaleFactorX * x;
      }
      public double TransformY(double y) {
        return OffsetY + ScaleFactorY * y;
      }

      public string FormatValue(double value) {
        // Uses seven significant digits and always a dot as the decimal separator, as SVG expects.
        return value.ToString("g7", CultureInfo.InvariantCulture);
      }

      public string DocX(double x) {
        return FormatValue(TransformX(x));
      }

      public string DocY(double y) {
        return FormatValue(TransformY(y));
      }
    }

    /// <summary>
    /// Holds the SVG viewBox as its minimum corner plus width and height, which is the order the
    /// viewBox attribute uses.
    /// </summary>
    class ViewBox {
      public Vector2 Position { get; }
      public double Width { get; }
      public double Height { get; }

      public ViewBox(string viewBoxStr) {
        // The viewBox string must be four numbers separated by single spaces.
        var split = viewBoxStr.Split(' ');
        var x = double.Parse(split[0], CultureInfo.InvariantCulture);
        var y = double.Parse(split[1], CultureInfo.InvariantCulture);
        Position = new Vector2(x, y);
        Width = double.Parse(split[2], CultureInfo.InvariantCulture);
        Height = double.Parse(split[3], CultureInfo.InvariantCulture);
      }

      public ViewBox(Vector2 position, double width, double height) {
        Position = position;
        Width = width;
        Height = height;
      }

      public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", Position.u, Position.v, Width, Height);
      }

      /// <summary>
      /// Returns the smallest box that covers both the current view and the given bounds. For
      /// example, a view at (0,0) of size 100 by 100 with bounds from (-20,10) to (50,150) becomes
      /// "-20 0 120 150".
      /// </summary>
      public ViewBox IncludeBoundingBox(Vector2 bbMax, Vector2 bbMin) {
        Vector2 currMax = new Vector2(Position.u + Width, Position.v + Height);
        Vector2 position = new Vector2(Math.Min(Position.u, bbMin.u), Math.Min(Position.v, bbMin.v));
        var w = Math.Max(currMax.u - position.u, bbMax.u - position.u);
        var h = Math.Max(currMax.v - position.v, bbMax.v - position.v);
        return new ViewBox(position, w, h);
      }
    }
  }
}
