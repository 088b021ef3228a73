// Stand-ins for Unity's UnityEngine.Vector3 and Quaternion, with what the scripts use of them.
namespace UnityEngine
{
    using System;

    public struct Vector3
    {
        #region Fields

        public float x;

        public float y;

        public float z;

        #endregion

        #region Constructors and Destructors

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        #endregion

        #region Public Properties

        public float magnitude
        {
            get
            {
                return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
            }
        }

        public Vector3 normalized
        {
            get
            {
                float length = this.magnitude;
                // Only exact zero length gives zero here; Unity gives zero below length 1e-5.
                return length > 0 ? this * (1 / length) : new Vector3();
            }
        }

        #endregion

        #region Public Methods and Operators

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", this.x, this.y, this.z);
        }

        #endregion
    }

    /// <summary>
    /// A rotation, kept as the angles it was made from.
    /// </summary>
    public struct Quaternion
    {
        #region Public Properties

        public static Quaternion identity
        {
            get
            {
                return new Quaternion();
            }
        }

        /// <summary>
        /// Returns the angles exactly as given, e.g. -90 stays -90; Unity's eulerAngles lie within
        /// 0 to 360.
        /// </summary>
        public Vector3 eulerAngles { get; private set; }

        #endregion

        #region Public Methods and Operators

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        #endregion
    }
}
