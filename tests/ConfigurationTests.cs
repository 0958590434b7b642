/*
 * Checks the library's smaller pieces: reading the schema version from a file, round-tripping the
 * simplified configuration through its serializer in memory, building a pose from controller
 * attribute values, converting between a pose and a matrix, and copying a module. Each test builds
 * its own input, so none depends on another. Files on disk come from SerializerTests.FileWith,
 * which writes the given text to a new temporary file.
 */
using System.IO;
using System.Threading.Tasks;
using ABB.Robotics.Math;
using RobotStudio.Services.RobApi;
using VisualSafeMove2Configurations;
using VisualSafeMove2Configurations.Versions.Latest;
using VisualSafeMove2Configurations.Versions.Latest.Simplified;
using Xunit;
using LatestPose = VisualSafeMove2Configurations.Versions.Latest.Pose;
using SimplifiedPose = VisualSafeMove2Configurations.Versions.Latest.Simplified.Pose;
using SimplifiedPosition = VisualSafeMove2Configurations.Versions.Latest.Simplified.Position;
using SimplifiedQuaternion = VisualSafeMove2Configurations.Versions.Latest.Simplified.Quaternion;

public class ConfigurationTests
{
    [Fact]
    public void TheVersionIsReadFromTheSafetyConfigurationOrIsNull()
    {
        // The versioned file nests SafetyConfiguration under another root, so the helper must find
        // the element below the top level. The unversioned file has no Version attribute and must
        // give null, not an empty string.
        string versioned = SerializerTests.FileWith("<Sealed><SafetyConfiguration Version=\"2.1\" /></Sealed>");
        string unversioned = SerializerTests.FileWith("<SafetyConfiguration />");

        Assert.Equal("2.1", SafetyConfigurationHelper.GetSafetyConfigurationVersion(versioned));
        Assert.Null(SafetyConfigurationHelper.GetSafetyConfigurationVersion(unversioned));
    }

    [Fact]
    public void TheSimplifiedConfigurationRoundTrips()
    {
        // The tool mixes nested objects, a non-identity orientation, a geometry of a derived type
        // with its own pose and an array with a negative coordinate, so the round trip covers each
        // of these kinds of member.
        var configuration = new SimplifiedSafetyConfiguration
        {
            Tool = new[]
            {
                new Tool
                {
                    id = 1,
                    name = "Gripper",
                    TCP = new SimplifiedPosition { x = 1, y = 2, z = 150 },
                    ToolOrientation = new SimplifiedQuaternion { q1 = 0.5, q2 = 0.5, q3 = 0.5, q4 = 0.5 },
                    ToolGeometry = new SphereSweptVolume[]
                    {
                        new Lozenge { width = 40, height = 20, Pose = new SimplifiedPose { Translation = new SimplifiedPosition { z = 75 }, Quaternion = new SimplifiedQuaternion { q1 = 1 } } }
                    },
                    SpeedSupervisionPoint = new[] { new SimplifiedPosition { x = 10, y = -10, z = 160 } }
                }
            }
        };

        // The stream is rewound after writing; without that, Deserialize would start reading at
        // its end.
        var stream = new MemoryStream();
        SimplifiedSafetyConfigurationSerializer.Serialize(stream, configuration);
        stream.Position = 0;
        // Assert.Single also fails if the round trip dropped or duplicated the tool.
        Tool tool = Assert.Single(SimplifiedSafetyConfigurationSerializer.Deserialize(stream).Tool);

        Assert.Equal("Gripper", tool.name);
        Assert.Equal(150, tool.TCP.z);
        Assert.Equal(0.5, tool.ToolOrientation.q4);
        // The geometry array is typed SphereSweptVolume, so getting a Lozenge back shows that the
        // derived type was written and restored.
        Lozenge lozenge = Assert.IsType<Lozenge>(Assert.Single(tool.ToolGeometry));
        Assert.Equal(40, lozenge.width);
        Assert.Equal(75, lozenge.Pose.Translation.z);
        Assert.Equal(1, lozenge.Pose.Quaternion.q1);
        Assert.Equal(-10, Assert.Single(tool.SpeedSupervisionPoint).y);
    }

    [Fact]
    public async Task PoseCreateReadsTheBaseFrameWithNoOffsetOrRotationWhereTheControllerHasNone()
    {
        // The connection holds each value under its (domain, type, instance, attribute) key and
        // converts it with the invariant culture on reading, so "1200.5" reads as 1200.5. Keys
        // that are not set read as the caller's default.
        var connection = new RobControllerConnection();
        connection.Configuration.SetAttributeValue("MOC", "ROBOT", "rob1", "base_frame_pos_x", "1200.5");
        connection.Configuration.SetAttributeValue("MOC", "ROBOT", "rob1", "base_frame_pos_z", "300");
        connection.Configuration.SetAttributeValue("MOC", "ROBOT", "rob1", "base_frame_orient_u0", "0.7071");
        connection.Configuration.SetAttributeValue("MOC", "ROBOT", "rob1", "base_frame_orient_u3", "0.7071");
        // Only rob2 gets a y offset; it must not leak into rob1, whose y stays 0 because no
        // base_frame_pos_y is set for it.
        connection.Configuration.SetAttributeValue("MOC", "ROBOT", "rob2", "base_frame_pos_y", "99");

        LatestPose pose = await LatestPose.Create(connection, "ROBOT", "rob1");

        Assert.Equal(1200.5, pose.Translation.x);
        Assert.Equal(0, pose.Translation.y);
        Assert.Equal(300, pose.Translation.z);
        // u0 lands in q1 and u3 in q4, while the unset u1 and u2 read as 0.
        Assert.Equal(0.7071, pose.Quaternion.q1);
        Assert.Equal(0, pose.Quaternion.q2);
        Assert.Equal(0, pose.Quaternion.q3);
        Assert.Equal(0.7071, pose.Quaternion.q4);

        // Without any orientation on the controller the base frame is not rotated.
        Matrix4 unrotated = (await LatestPose.Create(connection, "ROBOT", "rob2")).GetMatrix();
        // With no orientation set, the defaults must still form a usable rotation that keeps the x
        // axis in place. An all-zero quaternion would give NaN through Matrix4's normalization and
        // fail this check.
        Assert.True(unrotated.x.AlmostEquals(new Vector3(1, 0, 0)));
    }

    [Fact]
    public void APoseAndItsMatrixAgree()
    {
        // The quaternion has length sqrt(4 × 0.25) = 1 and a positive q1, so Matrix4 keeps it
        // unchanged.
        var matrix = new Matrix4(new Vector3(100, -20, 5), new ABB.Robotics.Math.Quaternion(0.5, 0.5, 0.5, 0.5));

        var pose = new LatestPose(matrix);
        Matrix4 back = pose.GetMatrix();

        Assert.Equal(100, pose.Translation.x);
        // Compared to 12 decimal places, so rounding in the conversion from the matrix is allowed.
        Assert.Equal(0.5, pose.Quaternion.q3, 12);
        Assert.True(back.Translation.AlmostEquals(matrix.Translation));
        // The first two columns settle the whole rotation, since the third column of a rotation
        // matrix is their cross product.
        Assert.True(back.x.AlmostEquals(matrix.x));
        Assert.True(back.y.AlmostEquals(matrix.y));
    }

    [Fact]
    public void ModuleCopyGivesAnEqualSeparateModule()
    {
        // The module gets values of several kinds, including the Specified flags paired with
        // protected and visible, so the property loop compares more than defaults.
        var module = new Module { name = "F-Device", inputSize = 12, wdTimeout = 100, slot = 3, @protected = true, protectedSpecified = true, visible = false, visibleSpecified = true };

        Module copy = module.Copy();

        Assert.NotSame(module, copy);
        // Reflection compares each public property of Module without listing them by hand.
        foreach (var property in typeof(Module).GetProperties())
        {
            Assert.Equal(property.GetValue(module), property.GetValue(copy));
        }
        // Renaming the copy must leave the original's name as it was.
        copy.name = "Other";
        Assert.Equal("F-Device", module.name);
    }
}
