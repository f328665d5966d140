namespace Ralnovan.Core.Gfx
{
    /// <summary>
    /// Base of the objects in a graphics tree: each knows the object that owns it (its parent),
    /// or null at the root.
    /// </summary>
    public abstract class GraphicsObject
    {
        #region Private Fields

        private GraphicsObject _owner;

        #endregion

        #region Constructors

        /// <summary>
        /// owner may be null for an object that is not (yet) part of a tree.
        /// </summary>
        public GraphicsObject(GraphicsObject owner)
        {
            _owner = owner;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The object this one belongs to; null at the root.
        /// </summary>
        public GraphicsObject Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// The parent in the tree, which is the owner.
        /// </summary>
        public GraphicsObject Parent
        {
            get { return _owner; }
        }

        #endregion
    }
}
