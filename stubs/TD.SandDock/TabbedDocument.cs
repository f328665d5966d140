// Stand-in for the SandDock docking library: a dock control shown as a document tab.

using System;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// A DockControl that opens as a tab among the manager's documents.
    /// </summary>
    public class TabbedDocument : DockControl
    {
        #region Constructors

        /// <summary>
        /// An empty document, for subclasses that build their own contents (see UserTabbedDocument).
        /// </summary>
        public TabbedDocument()
        {
        }

        /// <summary>
        /// A document known to manager that hosts control (docked to fill it) under the tab text
        /// text. It is not shown until Open is called.
        /// </summary>
        public TabbedDocument(SandDockManager manager, Control control, string text)
            : base(manager, control, text)
        {
        }

        #endregion
    }
}
