// Stand-in for the SandDock docking library: a dock control shown in the side panel.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// A DockControl that opens in the manager's side panel of dockable windows, under a caption
    /// showing its Text.
    /// </summary>
    public class DockableWindow : DockControl
    {
        #region Constructors

        /// <summary>
        /// A window known to manager that hosts control (docked to fill it) under the caption
        /// text. It is not shown until Open is called.
        /// </summary>
        public DockableWindow(SandDockManager manager, Control control, string text)
            : base(manager, control, text)
        {
            _caption = new Label();
            _caption.Dock = DockStyle.Top;
            _caption.Height = 18;
            _caption.TextAlign = ContentAlignment.MiddleLeft;
            _caption.BackColor = SystemColors.ActiveCaption;
            _caption.ForeColor = SystemColors.ActiveCaptionText;
            _caption.Text = text;
            Controls.Add(_caption);
            // The hosted control fills what the caption leaves, so it must come after it in
            // docking order (in front of it).
            if (control != null)
                control.BringToFront();
        }

        #endregion

        #region Fields

        private Label _caption = null;

        #endregion

        #region Methods

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_caption != null)
                _caption.Text = Text;
        }

        #endregion
    }
}
