// Stand-in for the host program's options, stations, quantities and diagnostics: plain versions
// of the members that the library calls.
namespace ABB.Robotics.RobotStudio
{
    public static class Options
    {
        /// <summary>
        /// The user interface's culture name.
        /// </summary>
        public static string Language { get; set; } = "en";
    }
}

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Station
    {
    }
}

namespace ABB.Robotics.RobotStudio.Diagnostics
{
    public static class ApplicationLogger
    {
        public static void LogException(System.Exception exception)
        {
            System.Console.Error.WriteLine(exception);
        }
    }
}

namespace ABB.Robotics.RobotStudio.Quantity
{
    // The active units are those that the configuration file's values are in.
    public class MeasuringUnit
    {
        public MeasuringUnit(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class Length
    {
        public static MeasuringUnit ActiveMeasuringUnit { get; } = new MeasuringUnit("mm");
    }

    public static class Angle
    {
        public static MeasuringUnit ActiveMeasuringUnit { get; } = new MeasuringUnit("deg");
    }

    public static class Velocity
    {
        public static MeasuringUnit ActiveMeasuringUnit { get; } = new MeasuringUnit("mm/s");
    }

    public static class AngularVelocity
    {
        public static MeasuringUnit ActiveMeasuringUnit { get; } = new MeasuringUnit("deg/s");
    }
}
