// Stand-in for the SandDock docking library: shows documents as tabs and dockable windows in a
// side panel of one container, finds them by Guid and keeps their layout as a string.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// Shows DockControls in DockSystemContainer: documents as the tabs of a TabControl that fills
    /// the container, dockable windows stacked in a panel on its right edge (with a splitter).
    /// Every DockControl given this manager stays known to it (FindControl) until it is disposed,
    /// open or closed.
    /// </summary>
    public class SandDockManager : Component
    {
        #region Constructors

        public SandDockManager()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Starts every layout string; the Guids of the open dockable windows follow, top to bottom,
        /// separated by commas.
        /// </summary>
        private const string LayoutPrefix = "DockableWindows:";
        private const int DefaultPanelWidth = 250;

        private Control _dockSystemContainer = null;
        private Form _ownerForm = null;
        private bool _autoSaveLayout = false;

        private List<DockControl> _controls = new List<DockControl>();
        private List<DockControl> _dockedWindows = new List<DockControl>();
        private DockControl _activeTabbedDocument = null;
        // Set while tabs are added or removed, so the TabControl's own selection changes in between
        // raise no ActiveTabbedDocumentChanged; the change is reported once afterwards.
        private bool _changingTabs = false;

        private TabControl _tabControl = null;
        private Panel _dockPanel = null;
        private Splitter _splitter = null;

        #endregion

        #region Events

        /// <summary>
        /// Raised when ActiveTabbedDocument changes: a tab is selected, or the selected one closes.
        /// </summary>
        public event EventHandler ActiveTabbedDocumentChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The control (usually the form) whose Controls receive the document tabs and the panel of
        /// dockable windows, the first time a control opens.
        /// </summary>
        [DefaultValue(null)]
        public Control DockSystemContainer
        {
            get { return _dockSystemContainer; }
            set
            {
                if (_dockSystemContainer != value)
                {
                    if (_tabControl != null && _dockSystemContainer != null)
                    {
                        _dockSystemContainer.Controls.Remove(_tabControl);
                        _dockSystemContainer.Controls.Remove(_splitter);
                        _dockSystemContainer.Controls.Remove(_dockPanel);
                    }
                    _dockSystemContainer = value;
                    if (_tabControl != null && _dockSystemContainer != null)
                        AttachHosts();
                }
            }
        }

        /// <summary>
        /// The form the layout belongs to; with AutoSaveLayout the layout is saved when it closes.
        /// </summary>
        [DefaultValue(null)]
        public Form OwnerForm
        {
            get { return _ownerForm; }
            set
            {
                if (_ownerForm != value)
                {
                    if (_ownerForm != null)
                        _ownerForm.FormClosing -= new FormClosingEventHandler(OwnerForm_FormClosing);
                    _ownerForm = value;
                    if (_ownerForm != null)
                        _ownerForm.FormClosing += new FormClosingEventHandler(OwnerForm_FormClosing);
                }
            }
        }

        /// <summary>
        /// When true, GetLayout is written to a file in the user's application data folder when
        /// OwnerForm closes; LoadLayout reads it back.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSaveLayout
        {
            get { return _autoSaveLayout; }
            set { _autoSaveLayout = value; }
        }

        /// <summary>
        /// The document of the selected tab, or null when no document is open.
        /// </summary>
        [Browsable(false)]
        public DockControl ActiveTabbedDocument
        {
            get { return _activeTabbedDocument; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The known control (open or closed) with this Guid, or null.
        /// </summary>
        public DockControl FindControl(Guid guid)
        {
            foreach (DockControl control in _controls)
            {
                if (control.Guid == guid)
                    return control;
            }
            return null;
        }

        /// <summary>
        /// Which dockable windows are open, top to bottom, by Guid.
        /// </summary>
        public string GetLayout()
        {
            StringBuilder layout = new StringBuilder(LayoutPrefix);
            for (int i = 0; i < _dockedWindows.Count; i++)
            {
                if (i > 0)
                    layout.Append(',');
                layout.Append(_dockedWindows[i].Guid.ToString("D"));
            }
            return layout.ToString();
        }

        /// <summary>
        /// Opens the known dockable windows that layout names, in its order, and closes the other
        /// known dockable windows. Documents are left as they are. Guids of unknown controls are
        /// skipped; a string that is no layout from GetLayout changes nothing.
        /// </summary>
        public void SetLayout(string layout)
        {
            if (layout == null || !layout.StartsWith(LayoutPrefix, StringComparison.Ordinal))
                return;

            List<DockControl> wanted = new List<DockControl>();
            string[] items = layout.Substring(LayoutPrefix.Length).Split(',');
            foreach (string item in items)
            {
                Guid guid;
                if (!TryParseGuid(item.Trim(), out guid))
                    continue;
                DockControl control = FindControl(guid);
                if (control is DockableWindow && !wanted.Contains(control))
                    wanted.Add(control);
            }

            foreach (DockControl control in _controls.ToArray())
            {
                if (control is DockableWindow && !wanted.Contains(control))
                    CloseControl(control);
            }
            foreach (DockControl control in wanted)
            {
                if (control.DockSituation == DockSituation.None)
                {
                    OpenControl(control);
                }
                else
                {
                    // Already open: move it to the end, so the stack follows the layout's order.
                    _dockedWindows.Remove(control);
                    _dockedWindows.Add(control);
                }
            }
            if (_dockPanel != null)
                _dockPanel.PerformLayout();
        }

        /// <summary>
        /// Applies the layout saved when OwnerForm last closed with AutoSaveLayout. Does nothing
        /// when none was saved.
        /// </summary>
        public void LoadLayout()
        {
            string path = LayoutFilePath();
            if (path == null || !File.Exists(path))
                return;

            string layout;
            try
            {
                layout = File.ReadAllText(path);
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            SetLayout(layout.Trim());
        }

        private void OwnerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_autoSaveLayout && !e.Cancel)
                SaveLayout();
        }

        private void SaveLayout()
        {
            string path = LayoutFilePath();
            if (path == null)
                return;

            // A layout that cannot be written is simply not kept; closing goes on.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, GetLayout());
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// ApplicationData/[OwnerForm's type name].layout, or null without an OwnerForm.
        /// </summary>
        private string LayoutFilePath()
        {
            if (_ownerForm == null)
                return null;
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (String.IsNullOrEmpty(folder))
                return null;
            return Path.Combine(folder, _ownerForm.GetType().Name + ".layout");
        }

        private static bool TryParseGuid(string text, out Guid guid)
        {
            guid = Guid.Empty;
            if (text.Length == 0)
                return false;
            try
            {
                guid = new Guid(text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        protected virtual void OnActiveTabbedDocumentChanged(EventArgs e)
        {
            EventHandler handler = ActiveTabbedDocumentChanged;
            if (handler != null)
                handler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                OwnerForm = null;
            base.Dispose(disposing);
        }

        #endregion

        #region Showing controls (called by DockControl)

        internal void Register(DockControl control)
        {
            if (!_controls.Contains(control))
                _controls.Add(control);
        }

        /// <summary>
        /// Forgets control. closeFirst closes it normally; without it (the control is being
        /// disposed) it is only dropped, quietly when its host is being torn down as well.
        /// </summary>
        internal void Unregister(DockControl control, bool closeFirst)
        {
            if (closeFirst || !IsTearingDown(control.Parent))
            {
                CloseControl(control);
            }
            else
            {
                _dockedWindows.Remove(control);
                if (_activeTabbedDocument == control)
                    _activeTabbedDocument = null;
                control.SetDockSituation(DockSituation.None);
            }
            _controls.Remove(control);
        }

        internal void OpenControl(DockControl control)
        {
            if (control.DockSituation != DockSituation.None)
                return;
            CreateHosts();

            if (control is DockableWindow)
            {
                control.Dock = DockStyle.None;
                _dockedWindows.Add(control);
                _dockPanel.Controls.Add(control);
                control.SetShown(true);
                control.SetDockSituation(DockSituation.Docked);
                UpdateDockPanel();
            }
            else
            {
                TabPage page = new TabPage(control.Text);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                control.SetShown(true);
                control.SetDockSituation(DockSituation.Document);
                _changingTabs = true;
                try
                {
                    _tabControl.TabPages.Add(page);
                }
                finally
                {
                    _changingTabs = false;
                }
                UpdateActiveTabbedDocument();
            }
        }

        internal void CloseControl(DockControl control)
        {
            DockSituation situation = control.DockSituation;
            if (situation == DockSituation.None)
                return;

            // Hidden first, so the hosted control sees itself become invisible (VisibleChanged).
            control.SetShown(false);
            control.SetDockSituation(DockSituation.None);
            if (situation == DockSituation.Docked)
            {
                _dockedWindows.Remove(control);
                _dockPanel.Controls.Remove(control);
                UpdateDockPanel();
            }
            else
            {
                TabPage page = control.Parent as TabPage;
                _changingTabs = true;
                try
                {
                    if (page != null)
                    {
                        page.Controls.Remove(control);
                        _tabControl.TabPages.Remove(page);
                        page.Dispose();
                    }
                }
                finally
                {
                    _changingTabs = false;
                }
                UpdateActiveTabbedDocument();
            }
        }

        internal void ActivateControl(DockControl control)
        {
            if (control.DockSituation == DockSituation.Document)
            {
                TabPage page = control.Parent as TabPage;
                if (page != null)
                    _tabControl.SelectedTab = page;
                UpdateActiveTabbedDocument();
            }
            else if (control.DockSituation == DockSituation.Docked)
            {
                control.Focus();
            }
        }

        internal void UpdateText(DockControl control)
        {
            if (control.DockSituation == DockSituation.Document)
            {
                TabPage page = control.Parent as TabPage;
                if (page != null)
                    page.Text = control.Text;
            }
        }

        /// <summary>
        /// True when c or one of its parents is disposed or being disposed.
        /// </summary>
        private static bool IsTearingDown(Control c)
        {
            for (; c != null; c = c.Parent)
            {
                if (c.IsDisposed || c.Disposing)
                    return true;
            }
            return false;
        }

        #endregion

        #region Hosts

        /// <summary>
        /// Makes the TabControl, the panel and its splitter the first time something opens.
        /// </summary>
        private void CreateHosts()
        {
            if (_tabControl != null)
                return;
            if (_dockSystemContainer == null)
                throw new InvalidOperationException("The SandDockManager has no DockSystemContainer.");

            _tabControl = new TabControl();
            _tabControl.Dock = DockStyle.Fill;
            _tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);

            _dockPanel = new Panel();
            _dockPanel.Dock = DockStyle.Right;
            _dockPanel.Width = DefaultPanelWidth;
            _dockPanel.Visible = false;
            _dockPanel.Layout += new LayoutEventHandler(DockPanel_Layout);

            _splitter = new Splitter();
            _splitter.Dock = DockStyle.Right;
            _splitter.MinSize = 100;
            _splitter.MinExtra = 100;
            _splitter.Visible = false;

            AttachHosts();
        }

        /// <summary>
        /// Adds the hosts to the container after whatever it already holds in docking order (menu,
        /// tool and status strips are laid out first): the panel docks right, the splitter left of
        /// it, and the TabControl fills the rest.
        /// </summary>
        private void AttachHosts()
        {
            _dockSystemContainer.SuspendLayout();
            _dockSystemContainer.Controls.Add(_dockPanel);
            _dockSystemContainer.Controls.Add(_splitter);
            _dockSystemContainer.Controls.Add(_tabControl);
            _dockPanel.BringToFront();
            _splitter.BringToFront();
            _tabControl.BringToFront();
            _dockSystemContainer.ResumeLayout(true);
        }

        private void UpdateDockPanel()
        {
            bool show = _dockedWindows.Count > 0;
            _dockPanel.Visible = show;
            _splitter.Visible = show;
            _dockPanel.PerformLayout();
        }

        /// <summary>
        /// Stacks the open dockable windows top to bottom, sharing the panel's height evenly.
        /// </summary>
        private void DockPanel_Layout(object sender, LayoutEventArgs e)
        {
            int count = _dockedWindows.Count;
            if (count == 0)
                return;

            int width = _dockPanel.ClientSize.Width;
            int height = _dockPanel.ClientSize.Height;
            int y = 0;
            for (int i = 0; i < count; i++)
            {
                int h = (i == count - 1) ? height - y : height / count;
                _dockedWindows[i].SetBounds(0, y, width, h);
                y += h;
            }
        }

        private void UpdateActiveTabbedDocument()
        {
            DockControl active = null;
            if (_tabControl != null)
            {
                TabPage page = _tabControl.SelectedTab;
                if (page == null && _tabControl.TabPages.Count > 0)
                    page = _tabControl.TabPages[0];
                if (page != null && page.Controls.Count > 0)
                    active = page.Controls[0] as DockControl;
            }

            if (active != _activeTabbedDocument)
            {
                _activeTabbedDocument = active;
                OnActiveTabbedDocumentChanged(EventArgs.Empty);
            }
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_changingTabs)
                UpdateActiveTabbedDocument();
        }

        #endregion
    }
}
