/*
 * Toggles a tool view through the workspace: Execute closes the tool when the window reports it
 * open, and opens it otherwise. It returns true only when it acted.
 */
using Cohiba.Core.Workspace;

namespace Cohiba.Core.Commands
{
    /// <summary>
    /// Opens a tool window that is closed and closes one that is open.
    /// </summary>
    public class ActivateToolCommand : IMenuCommand
    {
        private IWorkspace _workspace;
        private IToolView _tool;
        private bool _isEnabled = true;

        public ActivateToolCommand(IWorkspace workspace, IToolView tool)
        {
            _workspace = workspace;
            _tool = tool;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public bool Execute()
        {
            // False means nothing changed; MenuCommand flips its check mark only on true.
            if (!_isEnabled || null == _tool)
            {
                return false;
            }
            if (_workspace.Window.ToolIsOpen(_tool))
            {
                _workspace.Window.CloseTool(_tool);
            }
            else
            {
                _workspace.OpenToolView(_tool);
            }
            return true;
        }
    }
}
