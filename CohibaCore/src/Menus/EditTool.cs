using System;
using System.Windows.Forms;

namespace Cohiba.Menus
{
    /// <summary>
    /// Handles the mouse over a view: each view passes its mouse events, with itself, to its
    /// active tool. This base does nothing with them, which makes it the pointer tool.
    /// </summary>
    public class EditTool
    {
        #region Private Fields

        private static EditTool _nullTool = new EditTool();

        #endregion

        #region Public Properties

        /// <summary>
        /// The tool that does nothing; views start with it.
        /// </summary>
        public static EditTool NullTool
        {
            get { return _nullTool; }
        }

        #endregion

        #region Mouse Handlers

        public virtual void OnMouseClick(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseDoubleClick(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseDown(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseWheel(Control view, MouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(Control view, EventArgs e)
        {
        }

        public virtual void OnMouseLeave(Control view, EventArgs e)
        {
        }

        #endregion
    }
}
