// Stand-in for the SandDock docking library: the base of documents and dockable windows.

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandDock
{
    /// <summary>
    /// A control that a SandDockManager shows and hides: as a document tab (TabbedDocument) or in
    /// the side panel (DockableWindow). It is found again by its Guid, also after it is closed.
    /// </summary>
    public abstract class DockControl : UserControl
    {
        #region Constructors

        protected DockControl()
        {
        }

        /// <summary>
        /// A control known to manager that hosts control, docked to fill it, under text.
        /// </summary>
        protected DockControl(SandDockManager manager, Control control, string text)
            : this()
        {
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
                _hostedControl = control;
            }
            Text = text;
            Manager = manager;
        }

        #endregion

        #region Fields

        private Guid _guid = Guid.NewGuid();
        private SandDockManager _manager = null;
        private bool _allowClose = true;
        private DockSituation _dockSituation = DockSituation.None;
        private Control _hostedControl = null;

        #endregion

        #region Properties

        /// <summary>
        /// Identifies this control to SandDockManager.FindControl and in layout strings. A new
        /// control gets a fresh Guid.
        /// </summary>
        [Browsable(false)]
        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// The manager that shows this control; setting it makes the control known to that manager
        /// (and closes it in and removes it from a previous one).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SandDockManager Manager
        {
            get { return _manager; }
            set
            {
                if (_manager != value)
                {
                    if (_manager != null)
                        _manager.Unregister(this, true);
                    _manager = value;
                    if (_manager != null)
                        _manager.Register(this);
                }
            }
        }

        /// <summary>
        /// The tab text of a document, the caption of a dockable window.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Whether the user may close this control; only kept, as nothing here lets the user close
        /// one. Close called from code works either way.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowClose
        {
            get { return _allowClose; }
            set { _allowClose = value; }
        }

        /// <summary>
        /// Where the control is shown: None while closed, Document for an open document, Docked
        /// for an open dockable window.
        /// </summary>
        [Browsable(false)]
        public DockSituation DockSituation
        {
            get { return _dockSituation; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the control in its manager (a new tab, or a window at the bottom of the side
        /// panel). Does nothing when it is already open.
        /// </summary>
        public void Open()
        {
            CheckManager();
            _manager.OpenControl(this);
        }

        /// <summary>
        /// Hides the control; it stays known to the manager and can be opened again.
        /// </summary>
        public void Close()
        {
            if (_manager != null)
                _manager.CloseControl(this);
        }

        /// <summary>
        /// Opens the control if it is closed, then brings it forward: a document's tab is selected.
        /// </summary>
        public void Activate()
        {
            CheckManager();
            _manager.OpenControl(this);
            _manager.ActivateControl(this);
        }

        internal void SetDockSituation(DockSituation situation)
        {
            _dockSituation = situation;
        }

        /// <summary>
        /// Shows or hides this control and the control it hosts, so the hosted control's own
        /// Visible (and VisibleChanged) follows opening and closing.
        /// </summary>
        internal void SetShown(bool shown)
        {
            Visible = shown;
            if (_hostedControl != null)
                _hostedControl.Visible = shown;
        }

        private void CheckManager()
        {
            if (_manager == null)
                throw new InvalidOperationException("The dock control has no SandDockManager.");
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_manager != null)
                _manager.UpdateText(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _manager != null)
            {
                _manager.Unregister(this, false);
                _manager = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
