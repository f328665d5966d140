// Stand-in for the DirectX managed library: a two-component vector.

namespace Microsoft.DirectX
{
    /// <summary>
    /// A two-component vector (here: a mouse movement handed to a renderer).
    /// </summary>
    public struct Vector2
    {
        #region Public Fields

        public float X;
        public float Y;

        #endregion

        #region Constructors

        public Vector2(float valueX, float valueY)
        {
            X = valueX;
            Y = valueY;
        }

        #endregion
    }
}
