/*
 * Hosts three view panels in nested horizontal splitters: the top panel sits in the outer split,
 * the middle and bottom ones in the inner split, and all choose from one shared view collection.
 * Added views are routed by type to their default panel, and the active edit tool is pushed to
 * every view. Choosing a view already shown in another panel swaps it with the chooser's previous
 * view. Closing a panel hides it, and UpdateLayout collapses splitter halves to match; AddPanel
 * shows all three again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cohiba.Core.UI;
using Cohiba.Core.Workspace;
using Cohiba.Menus;
using RalnoVan.UI.Views;
using RalnoVan.Utils;

namespace RalnoVan.UI
{
    /// <summary>
    /// The data document: three selectable view panels, one above the other in splitters, sharing
    /// one view collection. The waterfall, density and channel views go to the top, middle and
    /// bottom panel as they are added; until then each panel shows a NullView.
    /// </summary>
    public class ThreePaneControl : TD.SandDock.UserTabbedDocument, IContentView
    {
        private ViewCollection _views = new ViewCollection();
        private SelectableViewPanel[] _panels;
        /// <summary>
        /// Holds what each panel shows, by panel index, as last reported by its SelectedViewChanged
        /// event; an entry stays null until that panel reports.
        /// </summary>
        private IChanalyzerView[] _shownViews = new IChanalyzerView[3];
        private SplitContainer _outerSplit;
        private SplitContainer _innerSplit;
        private EditTool _activeTool = EditTool.NullTool;

        public ThreePaneControl()
        {
            InitializeComponent();
            Text = ResourceService.GetString("ThreePaneControl");
            foreach (SelectableViewPanel panel in _panels)
            {
                panel.Views = _views;
                panel.SelectedViewChanged += new EventHandler<SelectedViewEventArgs>(PanelViewChanged);
                // Each panel starts on a NullView, which ViewAdded treats as free to replace.
                panel.SelectedView = new NullView();
                panel.ViewPanelClosed += new EventHandler<EventArgs>(PanelClosed);
            }
            _views.AddedView += new EventHandler<AddingNewEventArgs>(ViewAdded);
        }

        /// <summary>
        /// The views the panels choose from.
        /// </summary>
        public ViewCollection Views
        {
            get { return _views; }
        }

        #region IContentView Members

        public Control Control
        {
            get { return this; }
        }

        public EditTool ActiveTool
        {
            get { return _activeTool; }
            set
            {
                // Null is stored as NullTool, so views never receive null. Views added later get
                // the same tool in ViewAdded.
                _activeTool = (null != value) ? value : EditTool.NullTool;
                foreach (IChanalyzerView view in _views)
                {
                    view.ActiveTool = _activeTool;
                }
            }
        }

        /// <summary>
        /// Shows the panels that were closed again.
        /// </summary>
        public void AddPanel()
        {
            foreach (SelectableViewPanel panel in _panels)
            {
                panel.Visible = true;
            }
            UpdateLayout();
        }

        public void SaveSettings()
        {
            foreach (IChanalyzerView view in _views)
            {
                view.SaveSettings();
            }
        }

        #endregion

        private void ViewAdded(object sender, AddingNewEventArgs e)
        {
            IChanalyzerView view = (IChanalyzerView)e.NewObject;
            view.ActiveTool = _activeTool;
            SelectableViewPanel panel = null;
            if (view is SpectralView)
            {
                panel = _panels[0];
            }
            else if (view is TopoView)
            {
                panel = _panels[1];
            }
            else if (view is ChannelBarGraph)
            {
                panel = _panels[2];
            }
            // A panel already showing a real view keeps it, though the new view still joins the
            // shared collection the panels choose from. Views of any other type are placed in no
            // panel.
            if (null != panel && panel.SelectedView is NullView)
            {
                panel.SelectedView = view;
            }
        }

        /// <summary>
        /// A view has one parent, so the panel that showed the chosen view takes the view the
        /// choosing panel showed before: the two panels swap.
        /// </summary>
        private void PanelViewChanged(object sender, SelectedViewEventArgs e)
        {
            int chosen = Array.IndexOf(_panels, sender);
            // previous is null until this panel has reported a view, and in that case no other
            // panel is changed.
            IChanalyzerView previous = _shownViews[chosen];
            _shownViews[chosen] = e.View;
            for (int i = 0; i < _panels.Length; i++)
            {
                // Example: the top panel shows A and the middle shows B. Choosing B in the top
                // panel sets the middle panel to A.
                if (i != chosen && _shownViews[i] == e.View && null != previous)
                {
                    _panels[i].SelectedView = previous;
                }
            }
        }

        private void PanelClosed(object sender, EventArgs e)
        {
            ((Control)sender).Visible = false;
            UpdateLayout();
        }

        /// <summary>
        /// Collapses the splitter halves whose panels are hidden.
        /// </summary>
        private void UpdateLayout()
        {
            bool top = _panels[0].Visible, middle = _panels[1].Visible, bottom = _panels[2].Visible;
            // Both halves are uncollapsed first, so each result follows only from current
            // visibility and not from the last layout.
            _innerSplit.Panel1Collapsed = false;
            _innerSplit.Panel2Collapsed = false;
            // Example: with middle hidden and bottom visible, Panel1Collapsed is true and
            // Panel2Collapsed false, so the bottom panel fills the inner split. With middle
            // visible and bottom hidden, Panel2 collapses instead.
            _innerSplit.Panel1Collapsed = !middle;
            _innerSplit.Panel2Collapsed = middle && !bottom;
            _outerSplit.Panel1Collapsed = false;
            _outerSplit.Panel2Collapsed = false;
            _outerSplit.Panel1Collapsed = !top;
            // The outer lower half collapses only when the top panel shows and both lower panels
            // are hidden, so that the top panel fills the control.
            _outerSplit.Panel2Collapsed = top && !middle && !bottom;
        }

        private void InitializeComponent()
        {
            _panels = new SelectableViewPanel[] { new SelectableViewPanel(), new SelectableViewPanel(), new SelectableViewPanel() };
            _outerSplit = new SplitContainer();
            _innerSplit = new SplitContainer();
            _outerSplit.SuspendLayout();
            _innerSplit.SuspendLayout();
            SuspendLayout();

            foreach (SelectableViewPanel panel in _panels)
            {
                panel.Dock = DockStyle.Fill;
            }
            _innerSplit.Dock = DockStyle.Fill;
            _innerSplit.Orientation = Orientation.Horizontal;
            _innerSplit.Panel1.Controls.Add(_panels[1]);
            _innerSplit.Panel2.Controls.Add(_panels[2]);

            _outerSplit.Dock = DockStyle.Fill;
            _outerSplit.Orientation = Orientation.Horizontal;
            _outerSplit.Panel1.Controls.Add(_panels[0]);
            _outerSplit.Panel2.Controls.Add(_innerSplit);
            _outerSplit.Size = new System.Drawing.Size(600, 600);
            _outerSplit.SplitterDistance = 200;
            _innerSplit.Size = new System.Drawing.Size(600, 396);
            _innerSplit.SplitterDistance = 198;

            BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            Controls.Add(_outerSplit);
            Name = "ThreePaneControl";
            Size = new System.Drawing.Size(600, 600);
            _innerSplit.ResumeLayout(false);
            _outerSplit.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
