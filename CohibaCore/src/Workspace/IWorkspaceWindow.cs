/*
 * Contract for the main form holding the menu strip, toolbar and status bar, and opening or
 * closing content and tool views inside it.
 */
using System.Windows.Forms;
using Cohiba.Menus;

namespace Cohiba.Core.Workspace
{
    public interface IWorkspaceWindow
    {
        MenuStrip MainMenu { get; }
        ToolStrip ToolBar { get; }
        StatusStrip StatusBar { get; }
        Form Form { get; }

        void OpenView(IContentView view);
        void CloseView(IContentView view);

        void OpenTool(IToolView view);
        void CloseTool(IToolView view);

        bool ToolIsOpen(IToolView view);

        void Close();
    }
}
