// Stand-in for UnityEngine's RectInt: a real integer rectangle.
namespace UnityEngine
{
    using System;

    [Serializable]
    public struct RectInt : IEquatable<RectInt>
    {
        private int m_XMin;
        private int m_YMin;
        private int m_Width;
        private int m_Height;

        public RectInt(int xMin, int yMin, int width, int height)
        {
            m_XMin = xMin;
            m_YMin = yMin;
            m_Width = width;
            m_Height = height;
        }

        public RectInt(Vector2Int position, Vector2Int size) : this(position.x, position.y, size.x, size.y)
        {
        }

        public int x
        {
            get { return m_XMin; }
            set { m_XMin = value; }
        }

        public int y
        {
            get { return m_YMin; }
            set { m_YMin = value; }
        }

        public int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public int xMin => Math.Min(m_XMin, m_XMin + m_Width);

        public int yMin => Math.Min(m_YMin, m_YMin + m_Height);

        public int xMax => Math.Max(m_XMin, m_XMin + m_Width);

        public int yMax => Math.Max(m_YMin, m_YMin + m_Height);

        public Vector2Int position => new Vector2Int(m_XMin, m_YMin);

        public Vector2Int size => new Vector2Int(m_Width, m_Height);

        public Vector2Int min => new Vector2Int(xMin, yMin);

        public Vector2Int max => new Vector2Int(xMax, yMax);

        public Vector2 center => new Vector2(x + m_Width / 2f, y + m_Height / 2f);

        public bool Contains(Vector2Int position) =>
            position.x >= xMin && position.y >= yMin && position.x < xMax && position.y < yMax;

        public bool Overlaps(RectInt other) =>
            other.xMin < xMax && other.xMax > xMin && other.yMin < yMax && other.yMax > yMin;

        public bool Equals(RectInt other) =>
            m_XMin == other.m_XMin && m_YMin == other.m_YMin && m_Width == other.m_Width && m_Height == other.m_Height;

        public override bool Equals(object other) => other is RectInt rect && Equals(rect);

        public override int GetHashCode() => HashCode.Combine(m_XMin, m_YMin, m_Width, m_Height);

        public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
    }
}
