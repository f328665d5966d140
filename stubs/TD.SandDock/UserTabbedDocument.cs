// Stand-in for the SandDock docking library: a document tab that is subclassed like a UserControl.

using System;

namespace TD.SandDock
{
    /// <summary>
    /// A TabbedDocument meant to be subclassed and filled in the designer like a UserControl.
    /// Set Manager before calling Open.
    /// </summary>
    public class UserTabbedDocument : TabbedDocument
    {
        #region Constructors

        public UserTabbedDocument()
        {
        }

        #endregion
    }
}
