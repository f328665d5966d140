/*
 * Contract for a builder returning one top-level tool strip menu item.
 */
using System.Windows.Forms;

namespace Cohiba.Core.Workspace
{
    public interface IMenuBuilder
    {
        ToolStripMenuItem BuildWindowsMenu();
    }
}
