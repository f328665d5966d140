using System.Windows.Forms;
using Cohiba.Menus;

namespace Cohiba.Core.Workspace
{
    /// <summary>
    /// Builds the Windows menu: one item for each tool view of the workspace.
    /// </summary>
    public class MenuBuilder : IMenuBuilder
    {
        private ICommandFactory _commandFactory;
        private IWorkspace _workspace;

        public MenuBuilder(ICommandFactory commandFactory, IWorkspace workspace)
        {
            _commandFactory = commandFactory;
            _workspace = workspace;
        }

        public ToolStripMenuItem BuildWindowsMenu()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem("&Windows");
            // MainForm finds the menu by this name to set the tools' check marks.
            menu.Name = "Tools";
            foreach (IToolView tool in _workspace.ToolViews)
            {
                ICommand command = _commandFactory.CreateCommand("ActivateToolCommand", tool);
                menu.DropDownItems.Add(new MenuCommand(tool.Name, command, tool));
            }
            return menu;
        }
    }
}
