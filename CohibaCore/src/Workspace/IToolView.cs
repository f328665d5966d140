/*
 * Contract for a dockable tool view tied to a workspace and a SandDock dock control, reporting
 * visibility changes through an event.
 */
using System;
using System.Windows.Forms;
using TD.SandDock;

namespace Cohiba.Core.Workspace
{
    public interface IToolView
    {
        Control Control { get; }
        string Name { get; set; }
        string Description { get; set; }
        Guid Guid { get; }

        IWorkspace Workspace { get; set; }
        DockControl DockControl { get; set; }

        bool InView { get; }
        event EventHandler VisibleChanged;

        void SaveSettings();
    }
}
