// Stand-in for the SandDock docking library: where a dock control is shown.

namespace TD.SandDock
{
    /// <summary>
    /// Where a DockControl is currently shown by its SandDockManager.
    /// </summary>
    public enum DockSituation
    {
        /// <summary>Not shown (never opened, or closed).</summary>
        None,
        /// <summary>Shown as a tab among the tabbed documents.</summary>
        Document,
        /// <summary>Shown in the side panel of dockable windows.</summary>
        Docked
    }
}
