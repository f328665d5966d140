/*
 * Hosts the workspace's content views and tool windows inside SandDock dock controls, pairing each
 * view or tool with its dock control through a shared Guid. The constructor needs a workspace and
 * a menu builder: it binds the caption to the workspace title, hooks document activation so the
 * workspace always knows the active view, and restores the saved window size and state. OnLoad
 * then loads tools, inserts the Windows menu, restores the dock layout, syncs the Tools menu
 * checks and may run a silent update check. The X-axis display context and the 3-D flag live in
 * Settings and are mirrored in the View menu; closing shuts the workspace and saves window state
 * and layout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Cohiba.Core.Workspace;
using Cohiba.Menus;

using TD.SandDock;
using System.Diagnostics;
using Cohiba;
using Cohiba.Core.UI;
using RalnoVan.Utils;
using RalnoVan.WiFi;
using RalnoVan.UI;
using Chanalyzer.Lite.Properties;

namespace Chanalyzer.Lite
{
    public partial class MainForm : Form, IWorkspaceWindow
    {
        #region Constructors

        /// <summary>
        /// Builds only the designer controls; _workspace and _menuBuilder stay null, so every
        /// member that touches them needs the two-argument constructor.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() first so toolbar, dockManager and the menus exist before they are wired
        /// to the workspace below.
        /// </summary>
        public MainForm(IWorkspace workspace, IMenuBuilder menuBuilder)
            : this()
        {
            _workspace = workspace;
            _menuBuilder = menuBuilder;

            toolbar.Workspace = _workspace;

            
            // Binds the form's Text to the workspace's Title property, so the window caption comes
            // from the workspace rather than the designer text.
            DataBindings.Add("Text", _workspace, "Title");
            dockManager.ActiveTabbedDocumentChanged += new EventHandler(ActiveTabbedDocumentChanged);

            // Setting Size here raises Resize, and MainForm_Resize then stores the same size back
            // while the window is Normal.
            LoadSettings();
        }

        /// <summary>
        /// Maps the active tabbed document back to its workspace view by Guid; when no document is
        /// active, or it is not a DockControl, the workspace's ActiveView becomes null.
        /// </summary>
        void ActiveTabbedDocumentChanged(object sender, EventArgs e)
        {
            IContentView activeView = null;
            DockControl control = dockManager.ActiveTabbedDocument as DockControl;

            if (control != null)
            {
                activeView = _workspace.FindView(control.Guid);
            }
            _workspace.ActiveView = activeView;
        }

        #endregion

        #region Members

        #region Fields

        private IWorkspace _workspace = null;
        private IMenuBuilder _menuBuilder = null;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the MenuStrip for the main window of the project
        /// </summary>
        public MenuStrip MainMenu
        {
            get { return mainMenu; }
        }

        /// <summary>
        /// Returns the ToolStrip for the main window of the project
        /// </summary>
        public ToolStrip ToolBar
        {
            get { return toolbar; }
        }

        /// <summary>
        /// Returns the StatusStrip for the main window of the project
        /// </summary>
        public StatusStrip StatusBar
        {
            get { return statusBar; }
        }

        /// <summary>
        /// Returns the NetworkInterfaceSelectorToolbar for the main window of the project
        /// </summary>
        public NetworkInterfaceSelectorToolbar NetworkToolbar
        {
            get { return networkInterfaceSelectorToolbar; }
        }

        /// <summary>
        /// Gets a reference to the Form for the main window of the project
        /// </summary>
        public Form Form
        {
            get { return this; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// If the view has not yet been loaded, load it, and put it in the correct
        /// location (SandDock TabbedDocument or DockableWindow).
        /// If it has already been loaded, activate the view.
        /// </summary>
        /// <param name="view"></param>
        public void OpenView(IContentView view)
        {
            // Views are looked up only by Guid, so a second OpenView for the same view just
            // activates the existing tab.
            DockControl dockControl = dockManager.FindControl(view.Guid);

            if (dockControl == null)
            {
                // A view that already is a TabbedDocument is attached to the manager and opened as
                // is; any other view has its control wrapped in a new TabbedDocument.
                bool isTabbedDocument = view is TabbedDocument;
                if (!isTabbedDocument)
                {
                    view.Control.Dock = DockStyle.Fill;
                    dockControl = new TabbedDocument(dockManager, view.Control, view.Name);
                    // Copying the view's Guid onto the wrapper is what lets CloseView and
                    // ActiveTabbedDocumentChanged find this control again.
                    dockControl.Guid = view.Guid;
                    dockControl.Open();
                }
                else
                {
                    TabbedDocument td = (TabbedDocument)view;
                    td.Manager = dockManager;
					td.Open();

                    dockControl = td;
                }
            }
            // Runs for both new and already-open views, so the requested view always ends up as
            // the active document.
            dockControl.Activate();
        }

        /// <summary>
        /// Closes the specified view from within SandDock.
        /// </summary>
        /// <param name="view">The IContentView from Workspace to close.</param>
        public void CloseView(IContentView view)
        {
            // Closing a view that has no dock control does nothing.
            DockControl dockControl = dockManager.FindControl(view.Guid);
            if (dockControl != null)
                dockControl.Close();
        }

        /// <summary>
        /// Opens the specified tool within SandDock
        /// </summary>
        /// <param name="tool">An IToolView that was just loaded by Workspace</param>
        public void OpenTool(IToolView tool)
        {
            // The DockableWindow is created once per tool Guid; later calls reuse it, and Open
            // runs either way, so a closed tool window reappears.
            DockControl dockControl = dockManager.FindControl(tool.Guid);

            if (dockControl == null)
            {
                dockControl = new DockableWindow(dockManager, tool.Control, tool.Name);
                dockControl.Guid = tool.Guid;
                // Hands the new dock control back to the tool.
                tool.DockControl = dockControl;
            }
            dockControl.Open();
        }

        /// <summary>
        /// Closes the specified Tool within SandDock.
        /// </summary>
        /// <param name="tool">An IToolView that needs closing.</param>
        public void CloseTool(IToolView tool)
        {
            DockControl dockControl = dockManager.FindControl(tool.Guid);

            if (dockControl != null)
                dockControl.Close();
        }

        /// <summary>
        /// Returns true if the form is currently open within SandDock.
        /// </summary>
        /// <param name="tool"></param>
        public bool ToolIsOpen(IToolView tool)
        {
            // A dock control can be found yet have DockSituation.None, and that counts as closed,
            // so finding the Guid alone does not make a tool open.
            bool result = false;
            DockControl dockControl = dockManager.FindControl(tool.Guid);

            if (dockControl != null)
            {
                result = (dockControl.DockSituation != DockSituation.None);
            }
            return result;
        }

        #endregion

        public delegate void SetStringToClipboard();

        /// <summary>
        /// Clipboard calls must run on the UI thread; callers on other threads are marshalled
        /// through Invoke, which blocks until the copy is done.
        /// </summary>
        public void StringToClipboard(string data)
        {
            if (this.InvokeRequired)
            {
                SetStringToClipboard method = delegate { Clipboard.SetDataObject(data); };
                this.Invoke(method);
            }
            else
            {
                //this object does not have to live on the UI thread after this,
                //since it gets copied .. to the clipboard. So, it doesnt need
                //to be on the UI thread after this it is safe to invoke.
                Clipboard.SetDataObject(data);
            }
        }
        #endregion

        #region WindowsFormsControls

        /// <summary>
        /// Only the Normal-state size is stored, so a maximized or minimized window does not
        /// overwrite the size to restore.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
                Settings.Default.WindowSize = this.Size;
        }

        #endregion

        /// <summary>
        /// Size is applied before WindowState: a window saved maximized comes back maximized and
        /// returns to its last Normal size when restored.
        /// </summary>
        private void LoadSettings()
        {
            Size = Settings.Default.WindowSize;
            WindowState = Settings.Default.WindowState;
        }

        /// <summary>
        /// Called from OnClosing; the layout string saved here is what OnLoad passes to SetLayout
        /// next time.
        /// </summary>
        private void SaveSettings()
        {
            Settings.Default.WindowState = this.WindowState;
            Settings.Default.DefaultLayout = dockManager.GetLayout();
            Settings.Default.Save();
        }

        /// <summary>
        /// base.OnLoad raises Load, so MainForm_Load (renderer, 3-D text, display context) runs
        /// before tools are loaded and menus built.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Tools are loaded and the menus built before the layout is applied, and the layout
            // before the Tools menu checks read ToolIsOpen.
            _workspace.LoadTools();
            CreateMenus();

            // An empty saved layout sends the manager to LoadLayout; otherwise the layout string
            // saved by SaveSettings is applied.
            if (Settings.Default.DefaultLayout == string.Empty)
            {
                dockManager.LoadLayout();
            }
            else
            {
                dockManager.SetLayout(Settings.Default.DefaultLayout);
            }

            // Each drop-down item of the Tools menu is cast to MenuCommand by the foreach, so that
            // menu must hold only MenuCommand items; items without a Tool keep their check state.
            ToolStripMenuItem tools = mainMenu.Items["Tools"] as ToolStripMenuItem;
            if (tools != null)
            {
                foreach (MenuCommand item in tools.DropDown.Items)
                {
                    if (item.Tool != null)
                    {
                        item.Checked = ToolIsOpen(item.Tool);
                    }
                }
            }

            // Runs only once the stored NextUpdateCheck time has passed, and silently, so an
            // up-to-date result shows no message at startup.
            if (Settings.Default.NextUpdateCheck < DateTime.Now)
            {
                CheckForUpdate(true);
            }
        }

        private void CreateMenus()
        {
            // With only the designer's File, View and Help menus present, index 2 places the
            // Windows menu just before Help.
            this.mainMenu.Items.Insert(2, _menuBuilder.BuildWindowsMenu());
        }

        /// <summary>
        /// Asks VersionInfo whether a newer version than the ignored one exists; OK opens the
        /// download page and closes the form, Cancel postpones reminders, Ignore records the latest
        /// version so it is skipped next time.
        /// </summary>
        private void CheckForUpdate(bool silentIfNoUpdate)
        {
            if (VersionInfo.CheckForAvailableUpdate(ResourceService.GetString("ChanalyzerLiteVersionUrl"),
                Settings.Default.IgnoreUpdateVersion))
            {
                DialogResult result = VersionInfo.ShowUpdateDialog();
                switch (result)
                {
                    case DialogResult.OK:
                        // If Process.Start throws Win32Exception the failure is swallowed, and
                        // Close is skipped, so the window stays open.
                        try
                        {
                            Process.Start(VersionInfo.DownloadUrl);
                            Close();
                        }
                        catch (Win32Exception)
                        {
                        }
                        break;
                    case DialogResult.Cancel:
                        // Only this choice moves NextUpdateCheck on; after the others the next
                        // startup checks again.
                        Settings.Default.NextUpdateCheck = DateTime.Now + VersionInfo.TimeBetweenReminders;
                        break;
                    case DialogResult.Ignore:
                        Settings.Default.IgnoreUpdateVersion = VersionInfo.LatestVersion;
                        break;
                }
            }
            else
            {
                // With no update, the next automatic check waits one day: a check at 09:00 makes
                // startups before 09:00 the next day skip it.
                Settings.Default.NextUpdateCheck = DateTime.Now + TimeSpan.FromDays(1);
                if (!silentIfNoUpdate)
                {
                    MessageBox.Show("Chanalyzer Lite is up-to-date.");
                }
            }
        }
        
        #region Form Events

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Sets the renderer for all ToolStrips that use the manager's renderer, not just this
            // form's.
            ToolStripManager.Renderer = new GrayToolStripRenderer();

            Update3DMenuText();

            // The strings match the enum names that UpdateDisplayContext saves with ToString; any
            // other value leaves the workspace's current context, which is then written back.
            switch (Settings.Default.DisplayContext)
            {
                case "Frequency":
                    _workspace.DisplayContext = DisplayContext.Frequency;
                    break;
                case "WiFi":
                    _workspace.DisplayContext = DisplayContext.WiFi;
                    break;
                case "Zigbee":
                    _workspace.DisplayContext = DisplayContext.Zigbee;
                    break;
            }
            UpdateDisplayContext();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The workspace is closed before SaveSettings captures window state and dock layout.
            base.OnClosing(e);
            _workspace.Close();
            SaveSettings();
        }

        #endregion  

        #region Menu Item Events

        private void aboutChanalyzerLiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.ShowAbout();
        }

        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.ShowUserGuide();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.Exit();
        }

        private void disable3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the stored flag; Update3DMenuText then relabels the item to offer the opposite
            // action.
            Settings.Default.Enable3D = !Settings.Default.Enable3D;
            
            Update3DMenuText();
            if (Settings.Default.Enable3D)
            {
                // Show MessageBox telling the user to switch to 3D tab to activate it.
                MessageBox.Show(ResourceService.GetString("ThreeDEnabledMessage"));
            }
            else  // 3D is disabled
            {
                // Show MessageBox telling the user that the 3D graph is disabled and the 
                // recorder will stop when 3D-specific parameters are changed.
                MessageBox.Show(ResourceService.GetString("ThreeDDisabledMessage"));
            }
        }

        /// <summary>
        /// The label names the action a click will take, so it reads "Disable" while 3-D is
        /// enabled.
        /// </summary>
        private void Update3DMenuText()
        {
            // Update the Enable/Disable Menu text.
            if (Settings.Default.Enable3D)
            {
                disable3DToolStripMenuItem.Text = ResourceService.GetString("Disable3D");
            }
            else
            {
                disable3DToolStripMenuItem.Text = ResourceService.GetString("Enable3D");
            }
        }

        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.ShowFeedback();
        }

        private void communityForumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                // The product version is appended to the query string so the page request carries
                // it.
                Process.Start("http://www.vendor.example/forum?utm_campaign=Software&utm_source=Chanalyzer-Lite&utm_medium=" +
                    Application.ProductVersion + "&utm_content=HelpMenuForum");
            }
            catch (Win32Exception)
            {
                // Shown when no browser could be started, giving the address to type in by hand.
                MessageBox.Show("Unable to open web browser.\nPlease visit http://www.vendor.example/forum", "Error");
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckForUpdate(false);
        }

        #endregion

        private void frequencyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.DisplayContext = DisplayContext.Frequency;
            UpdateDisplayContext();
        }

        private void wiFiChannelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.DisplayContext = DisplayContext.WiFi;
            UpdateDisplayContext();
        }

        private void zigbeeChannelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _workspace.DisplayContext = DisplayContext.Zigbee;
            UpdateDisplayContext();
        }

        private void UpdateDisplayContext()
        {
            // All three items are cleared first, so at most one stays checked, and none for a
            // context other than these three.
            frequencyToolStripMenuItem.Checked = false;
            wiFiChannelsToolStripMenuItem.Checked = false;
            zigbeeChannelsToolStripMenuItem.Checked = false;

            // Saved as the enum name, which MainForm_Load matches on the next start.
            Settings.Default.DisplayContext = _workspace.DisplayContext.ToString();
            switch(_workspace.DisplayContext)
            {
                case DisplayContext.Frequency :
                    frequencyToolStripMenuItem.Checked = true;
                    break;
                case DisplayContext.WiFi :
                    wiFiChannelsToolStripMenuItem.Checked = true;
                    break;
                case DisplayContext.Zigbee :
                    zigbeeChannelsToolStripMenuItem.Checked = true;
                    break;
            }
        }

        #region IWorkspaceWindow Members

        /// <summary>
        /// Forwards to Form.Close, which goes through OnClosing, so the workspace is closed and
        /// settings saved as with any other close.
        /// </summary>
        void IWorkspaceWindow.Close()
        {
            this.Close();
        }

        #endregion
    }
}
