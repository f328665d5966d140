/*
 * Contract for a workspace content view identified by a Guid, with a settable name and active edit
 * tool.
 */
using System;
using System.Windows.Forms;
using Ralnovan.Core.IO;
using Cohiba.Menus;

namespace Cohiba.Core.Workspace
{
    public interface IContentView
    {
        Guid Guid { get; }
        Control Control { get; }
        string Name { get; set; }
        EditTool ActiveTool { get; set; }

        void Activate();
        void AddPanel();
        void SaveSettings();  
    }
}
