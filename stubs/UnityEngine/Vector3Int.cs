// Stand-in for UnityEngine's Vector3Int: a real three-component integer vector.
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Vector3Int : IEquatable<Vector3Int>
    {
        private int m_X;
        private int m_Y;
        private int m_Z;

        public int x
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public int y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public int z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        public static bool operator ==(Vector3Int a, Vector3Int b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3Int a, Vector3Int b) => !(a == b);

        public bool Equals(Vector3Int other) => this == other;

        public override bool Equals(object other) => other is Vector3Int vector && Equals(vector);

        /// <summary>
        /// HashCode.Combine seeds itself per process, unlike Unity's fixed XOR of the component
        /// hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(m_X, m_Y, m_Z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", m_X, m_Y, m_Z);
    }
}
