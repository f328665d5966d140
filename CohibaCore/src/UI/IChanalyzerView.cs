/*
 * Contract for a disposable view exposing a WinForms user control, its menu items and an active
 * edit tool.
 */
using System;
using System.Windows.Forms;
using Cohiba.Menus;

namespace Cohiba.Core.UI
{
    public interface IChanalyzerView : IDisposable
    {
        string DisplayedName { get; }
        string Name { get; }
        UserControl Control { get; }
        EditTool ActiveTool { get; set; }
        ToolStripItem[] MenuItems { get; }

        void Initialize();
        void SaveSettings();
    }
}
