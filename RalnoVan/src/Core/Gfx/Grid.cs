using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// A flat grid of vertices centred on an origin, for a surface whose heights (Y) and colours
    /// the caller sets. Rows run along Z, from the far side (+Z, row 0) toward the viewer (-Z, the
    /// last row); columns run along X, from left (column 0) to right. Vertices are stored row
    /// after row, so vertex (row, column) is Vertices[row * Columns + column].
    /// </summary>
    public class Grid
    {
        #region Private Fields

        private int _rows;
        private int _columns;
        private float _deltaZ;
        private CustomVertex.PositionNormalColored[] _vertices;
        private uint[] _indices;

        #endregion

        #region Constructors

        /// <summary>
        /// rows by columns vertices, deltaZ apart along Z and deltaX apart along X, at the height
        /// of origin, with normals pointing up.
        /// </summary>
        public Grid(int rows, int columns, float deltaZ, float deltaX, Vector3 origin)
        {
            if (rows < 1)
                throw new ArgumentOutOfRangeException("rows");
            if (columns < 1)
                throw new ArgumentOutOfRangeException("columns");

            _rows = rows;
            _columns = columns;
            _deltaZ = deltaZ;

            CreateVertices(deltaZ, deltaX, origin);
            CreateIndices();
        }

        #endregion

        #region Public Properties

        public int Rows
        {
            get { return _rows; }
        }

        public int Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The distance between two rows.
        /// </summary>
        public float DeltaZ
        {
            get { return _deltaZ; }
        }

        /// <summary>
        /// Rows * Columns vertices, row after row.
        /// </summary>
        public CustomVertex.PositionNormalColored[] Vertices
        {
            get { return _vertices; }
        }

        /// <summary>
        /// A triangle list: for each cell, two triangles that are clockwise seen from above (+Y),
        /// so culling counter-clockwise triangles keeps the top side.
        /// </summary>
        public uint[] Indices
        {
            get { return _indices; }
        }

        /// <summary>
        /// The number of triangles in Indices: two per cell.
        /// </summary>
        public int Triangles
        {
            get { return 2 * (_rows - 1) * (_columns - 1); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets every vertex normal from the current heights.
        /// </summary>
        public void ComputeNormals()
        {
            ComputeNormals(_rows);
        }

        /// <summary>
        /// Sets the normals of the last numRows rows from the current heights, and those of the
        /// row just before them, whose triangles share the changed vertices. Each normal is the
        /// normalized sum of the (area weighted) normals of the triangles around the vertex; a
        /// vertex without triangles points up.
        /// </summary>
        public void ComputeNormals(int numRows)
        {
            if (numRows <= 0)
                return;
            if (numRows > _rows)
                numRows = _rows;

            int firstRow = Math.Max(0, _rows - numRows - 1);
            int firstVertex = firstRow * _columns;

            Vector3[] sums = new Vector3[_vertices.Length - firstVertex];

            // Every triangle with a vertex in the rows being set lies in a cell row from
            // firstRow - 1 on.
            for (int row = Math.Max(0, firstRow - 1); row < _rows - 1; row++)
            {
                for (int col = 0; col < _columns - 1; col++)
                {
                    int topLeft = row * _columns + col;
                    int topRight = topLeft + 1;
                    int bottomLeft = topLeft + _columns;
                    int bottomRight = bottomLeft + 1;

                    AddFaceNormal(sums, firstVertex, topLeft, topRight, bottomRight);
                    AddFaceNormal(sums, firstVertex, topLeft, bottomRight, bottomLeft);
                }
            }

            for (int i = 0; i < sums.Length; i++)
            {
                Vector3 normal = Vector3.Normalize(sums[i]);
                if (normal.X == 0.0f && normal.Y == 0.0f && normal.Z == 0.0f)
                {
                    normal = new Vector3(0.0f, 1.0f, 0.0f);
                }
                _vertices[firstVertex + i].Normal = normal;
            }
        }

        #endregion

        #region Private Methods

        private void CreateVertices(float deltaZ, float deltaX, Vector3 origin)
        {
            _vertices = new CustomVertex.PositionNormalColored[_rows * _columns];

            // Centred on origin: half the grid on each side.
            float left = origin.X - (_columns - 1) * deltaX / 2.0f;
            float far = origin.Z + (_rows - 1) * deltaZ / 2.0f;
            Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);

            for (int row = 0; row < _rows; row++)
            {
                for (int col = 0; col < _columns; col++)
                {
                    int i = row * _columns + col;
                    _vertices[i].X = left + col * deltaX;
                    _vertices[i].Y = origin.Y;
                    _vertices[i].Z = far - row * deltaZ;
                    _vertices[i].Normal = up;
                }
            }
        }

        private void CreateIndices()
        {
            _indices = new uint[Triangles * 3];

            int n = 0;
            for (int row = 0; row < _rows - 1; row++)
            {
                for (int col = 0; col < _columns - 1; col++)
                {
                    uint topLeft = (uint)(row * _columns + col);
                    uint topRight = topLeft + 1;
                    uint bottomLeft = topLeft + (uint)_columns;
                    uint bottomRight = bottomLeft + 1;

                    // Seen from above, with X to the right and the far row at the top: top left,
                    // top right, bottom right, and top left, bottom right, bottom left are both
                    // clockwise.
                    _indices[n++] = topLeft;
                    _indices[n++] = topRight;
                    _indices[n++] = bottomRight;

                    _indices[n++] = topLeft;
                    _indices[n++] = bottomRight;
                    _indices[n++] = bottomLeft;
                }
            }
        }

        /// <summary>
        /// Adds the normal of triangle (a, b, c) to those of its vertices from firstVertex on. For
        /// a clockwise triangle seen from above, Cross(b - a, c - a) points up.
        /// </summary>
        private void AddFaceNormal(Vector3[] sums, int firstVertex, int a, int b, int c)
        {
            Vector3 pa = Position(a);
            Vector3 normal = Vector3.Cross(Position(b) - pa, Position(c) - pa);

            if (a >= firstVertex)
                sums[a - firstVertex] = sums[a - firstVertex] + normal;
            if (b >= firstVertex)
                sums[b - firstVertex] = sums[b - firstVertex] + normal;
            if (c >= firstVertex)
                sums[c - firstVertex] = sums[c - firstVertex] + normal;
        }

        private Vector3 Position(int vertex)
        {
            return new Vector3(_vertices[vertex].X, _vertices[vertex].Y, _vertices[vertex].Z);
        }

        #endregion
    }
}
