// Stand-in for the host program's math library: only the members that the library calls, doing
// the real math. Quaternions are (q1, q2, q3, q4) with q1 the scalar part; angles are in radians.
namespace ABB.Robotics.Math
{
    public struct Vector2
    {
        public double u;
        public double v;

        public Vector2(double u, double v)
        {
            this.u = u;
            this.v = v;
        }
    }

    public struct Vector3
    {
        const double Tolerance = 1e-9;

        public double x;
        public double y;
        public double z;

        public Vector3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool AlmostEquals(Vector3 other)
        {
            return System.Math.Abs(x - other.x) < Tolerance && System.Math.Abs(y - other.y) < Tolerance && System.Math.Abs(z - other.z) < Tolerance;
        }

        public void Normalize()
        {
            double length = System.Math.Sqrt(x * x + y * y + z * z);
            x /= length;
            y /= length;
            z /= length;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(double factor, Vector3 a)
        {
            return new Vector3(factor * a.x, factor * a.y, factor * a.z);
        }
    }

    public struct Quaternion
    {
        public double q1;
        public double q2;
        public double q3;
        public double q4;

        public Quaternion(double q1, double q2, double q3, double q4)
        {
            this.q1 = q1;
            this.q2 = q2;
            this.q3 = q3;
            this.q4 = q4;
        }

        public static Quaternion Identity => new Quaternion(1, 0, 0, 0);

        /// <summary>
        /// The angles (x, y, z) of the rotation Rz(z) * Ry(y) * Rx(x) that this unit quaternion
        /// describes.
        /// </summary>
        public Vector3 EulerZYX
        {
            get
            {
                Vector3 xAxis = XAxis;
                double r22 = 1 - 2 * (q2 * q2 + q3 * q3);
                return new Vector3(System.Math.Atan2(YAxis.z, r22), System.Math.Asin(System.Math.Clamp(-xAxis.z, -1, 1)), System.Math.Atan2(xAxis.y, xAxis.x));
            }
        }

        // The first two columns of the rotation matrix.
        internal Vector3 XAxis => new Vector3(1 - 2 * (q3 * q3 + q4 * q4), 2 * (q2 * q3 + q1 * q4), 2 * (q2 * q4 - q1 * q3));

        internal Vector3 YAxis => new Vector3(2 * (q2 * q3 - q1 * q4), 1 - 2 * (q2 * q2 + q4 * q4), 2 * (q3 * q4 + q1 * q2));
    }

    /// <summary>
    /// A rigid transform: a rotation, held as a unit quaternion with q1 &gt;= 0, and a translation.
    /// </summary>
    public struct Matrix4
    {
        public Matrix4(Vector3 translation, Quaternion quaternion)
        {
            double norm = System.Math.Sqrt(quaternion.q1 * quaternion.q1 + quaternion.q2 * quaternion.q2 + quaternion.q3 * quaternion.q3 + quaternion.q4 * quaternion.q4);
            if (quaternion.q1 < 0)
            {
                norm = -norm;
            }
            Translation = translation;
            Quaternion = new Quaternion(quaternion.q1 / norm, quaternion.q2 / norm, quaternion.q3 / norm, quaternion.q4 / norm);
        }

        public Vector3 Translation { get; }

        public Quaternion Quaternion { get; }

        public Vector3 EulerZYX => Quaternion.EulerZYX;

        public Vector3 x => Quaternion.XAxis;

        public Vector3 y => Quaternion.YAxis;
    }
}
