using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using TD.SandDock;
using Cohiba.Core.Workspace;

namespace Cohiba.Core.Tools
{
    /// <summary>
    /// A tool panel that shows one list of the workspace in a read-only grid. A derived tool names
    /// the list and adds the grid's columns.
    /// </summary>
    /// <remarks>
    /// The list may change on other threads (the markers are updated on the data thread); its
    /// change notices reach the grid on the panel's own thread, and a notice that comes before the
    /// panel has a window is dropped, the grid reading the whole list once the window is made.
    /// </remarks>
    public abstract class GridTool : UserControl, IToolView
    {
        #region Private Fields

        private Guid _guid;
        private string _description = string.Empty;
        private IWorkspace _workspace = null;
        private DockControl _dockControl = null;
        private DataGridView _grid;
        private MarshalingBindingSource _bindingSource;

        #endregion

        #region Constructors

        /// <param name="guid">Finds the tool's window in a saved layout.</param>
        /// <param name="name">The tool's name, shown on its window and in the Windows menu.</param>
        protected GridTool(Guid guid, string name)
        {
            _guid = guid;
            Name = name;

            _bindingSource = new MarshalingBindingSource(this);

            _grid = new DataGridView();
            _grid.Name = "grid";
            _grid.Dock = DockStyle.Fill;
            _grid.AutoGenerateColumns = false;
            _grid.ReadOnly = true;
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.MultiSelect = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.BackgroundColor = System.Drawing.SystemColors.Window;
            _grid.BorderStyle = BorderStyle.None;
            _grid.DataSource = _bindingSource;

            Controls.Add(_grid);
        }

        #endregion

        #region IToolView Members

        public Control Control
        {
            get { return this; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public Guid Guid
        {
            get { return _guid; }
        }

        /// <summary>
        /// Setting the workspace binds the grid to the tool's list of it.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                _workspace = value;
                Bind();
            }
        }

        public DockControl DockControl
        {
            get { return _dockControl; }
            set { _dockControl = value; }
        }

        public bool InView
        {
            get { return Visible; }
        }

        public void SaveSettings()
        {
        }

        #endregion

        #region Protected Members

        protected DataGridView Grid
        {
            get { return _grid; }
        }

        /// <summary>
        /// The list the grid shows, or null when the workspace has none (yet).
        /// </summary>
        protected abstract object GetDataSource(IWorkspace workspace);

        /// <summary>
        /// Adds a text column showing the named property of the list's items.
        /// </summary>
        /// <param name="dataPropertyName">The property shown.</param>
        /// <param name="headerText">The column's header.</param>
        /// <param name="format">The format of the values (may be null).</param>
        protected void AddColumn(string dataPropertyName, string headerText, string format)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = dataPropertyName;
            column.DataPropertyName = dataPropertyName;
            column.HeaderText = headerText;
            column.DefaultCellStyle.Format = format;
            // Sorting would reorder the workspace's list itself, which other views show too.
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            _grid.Columns.Add(column);
        }

        /// <summary>
        /// Binds again when the workspace's list was set after the workspace, and lets the grid
        /// read the changes it missed while the panel had no window.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Bind();
        }

        #endregion

        #region Private Methods

        private void Bind()
        {
            object source = (null != _workspace) ? GetDataSource(_workspace) : null;
            if (source != _bindingSource.DataSource)
            {
                _bindingSource.DataSource = source;
            }
            else
            {
                _bindingSource.ResetBindings(false);
            }
        }

        #endregion

        #region MarshalingBindingSource

        /// <summary>
        /// A binding source that passes the list's change notices to the grid on the panel's
        /// thread only.
        /// </summary>
        private class MarshalingBindingSource : BindingSource
        {
            private Control _owner;
            private int _ownerThreadId;

            public MarshalingBindingSource(Control owner)
            {
                _owner = owner;
                _ownerThreadId = Thread.CurrentThread.ManagedThreadId;
            }

            /// <summary>
            /// A notice from another thread is posted to the panel's thread; by then the list
            /// may have changed again, so any notice but a change of an item still in the list
            /// becomes a reset.
            /// </summary>
            protected override void OnListChanged(ListChangedEventArgs e)
            {
                // The base constructor raises a notice before the owner is known.
                if (null == _owner || Thread.CurrentThread.ManagedThreadId == _ownerThreadId)
                {
                    base.OnListChanged(e);
                }
                else if (_owner.IsHandleCreated)
                {
                    _owner.BeginInvoke(new ListChangedEventHandler(OnPostedListChanged), new object[] { this, e });
                }
            }

            private void OnPostedListChanged(object sender, ListChangedEventArgs e)
            {
                if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < Count)
                {
                    base.OnListChanged(e);
                }
                else
                {
                    base.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }
            }
        }

        #endregion
    }
}
