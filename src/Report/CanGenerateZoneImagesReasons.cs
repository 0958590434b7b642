/*
 * Lists answers to whether zone images can be generated: Yes, or one reason why not.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using VisualSafeMove2Configurations.Versions.Latest;
using ABB.Robotics.Math;

namespace VisualSafeMove2Configurations.Report
{
    public enum CanGenerateZoneImagesReasons
    {
        Yes,
        InvalidStation,
        InvalidTaskFrameRotation,
        AlreadyGenerated
    }
}
