using System;
using System.Windows.Forms;
using Cohiba.Core;
using Cohiba.Core.Workspace;

namespace Cohiba.Menus
{
    /// <summary>
    /// A menu item that runs a command when clicked; an item of the Windows menu also carries the
    /// tool view its command opens and closes, and its check mark shows whether that tool is open.
    /// </summary>
    public class MenuCommand : ToolStripMenuItem
    {
        #region Private Fields

        private ICommand _command;
        private IToolView _tool;

        #endregion

        #region Constructors

        /// <param name="text">The item's text.</param>
        /// <param name="command">Run on each click (may be null).</param>
        /// <param name="tool">The tool view the command opens and closes (may be null).</param>
        public MenuCommand(string text, ICommand command, IToolView tool)
            : base(text)
        {
            _command = command;
            _tool = tool;

            IMenuCommand menuCommand = command as IMenuCommand;
            if (null != menuCommand)
            {
                Enabled = menuCommand.IsEnabled;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The tool view the command opens and closes, or null.
        /// </summary>
        public IToolView Tool
        {
            get { return _tool; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Runs the command; a tool's command opens a closed tool and closes an open one, so when
        /// it runs the check mark turns over.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (null != _command && _command.Execute() && null != _tool)
            {
                Checked = !Checked;
            }
        }

        #endregion
    }
}
