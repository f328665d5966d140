using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ralnovan.WiSpy;
using RalnoVan.Utils;
using Cohiba.Core;
using Cohiba.Core.Workspace;

namespace Cohiba.Menus
{
    /// <summary>
    /// The main tool bar: a drop-down of the presets of the current device, which reconfigures
    /// the device when the user picks one, and the pointer and marker tools for the active view.
    /// </summary>
    public class Toolbar : ToolStrip
    {
        #region Private Fields

        private IWorkspace _workspace = null;
        private ToolStripComboBox _presetBox;
        private ToolStripButton _pointerButton;
        private ToolStripButton _markerButton;
        /// <summary>
        /// The presets shown, in the order of the drop-down's items.
        /// </summary>
        private List<PresetConfig> _presets = new List<PresetConfig>();
        private EditTool _markerTool = new MarkerEditTool();
        private EditTool _activeTool = EditTool.NullTool;
        /// <summary>
        /// Set while the tool bar fills the drop-down itself, so only the user's choice
        /// reconfigures the device.
        /// </summary>
        private bool _filling = false;

        #endregion

        #region Constructors

        public Toolbar()
        {
            _presetBox = new ToolStripComboBox();
            _presetBox.Name = "presetBox";
            _presetBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _presetBox.AutoSize = false;
            _presetBox.Width = 200;
            _presetBox.ToolTipText = ResourceService.GetString("Preset");
            _presetBox.Enabled = false;
            _presetBox.SelectedIndexChanged += new EventHandler(PresetBoxSelectedIndexChanged);

            _pointerButton = new ToolStripButton(ResourceService.GetString("Pointer"));
            _pointerButton.Name = "pointerButton";
            _pointerButton.Click += new EventHandler(PointerButtonClick);

            _markerButton = new ToolStripButton(ResourceService.GetString("Marker"));
            _markerButton.Name = "markerButton";
            _markerButton.Click += new EventHandler(MarkerButtonClick);

            Items.AddRange(new ToolStripItem[] { _presetBox, new ToolStripSeparator(), _pointerButton, _markerButton });
            UpdateToolButtons();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The workspace whose device and active view the tool bar works on (may be null).
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                if (_workspace == value)
                {
                    return;
                }
                if (null != _workspace)
                {
                    _workspace.ActiveDeviceChanged -= new EventHandler<ActiveDeviceChangedEventArgs>(WorkspaceActiveDeviceChanged);
                    _workspace.ActiveViewChanged -= new EventHandler(WorkspaceActiveViewChanged);
                }
                _workspace = value;
                if (null != _workspace)
                {
                    _workspace.ActiveDeviceChanged += new EventHandler<ActiveDeviceChangedEventArgs>(WorkspaceActiveDeviceChanged);
                    _workspace.ActiveViewChanged += new EventHandler(WorkspaceActiveViewChanged);
                }
                FillPresets();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Catches up with a device that arrived before the tool bar could show it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            FillPresets();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// May be raised on a device thread, and while the device is being reconfigured from the
        /// drop-down, so the refill is posted to the tool bar's thread.
        /// </summary>
        private void WorkspaceActiveDeviceChanged(object sender, ActiveDeviceChangedEventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(FillPresets));
            }
            else
            {
                FillPresets();
            }
        }

        /// <summary>
        /// The chosen tool goes with the user to the view that became active.
        /// </summary>
        private void WorkspaceActiveViewChanged(object sender, EventArgs e)
        {
            ApplyActiveTool();
        }

        private void PresetBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = _presetBox.SelectedIndex;
            if (_filling || index < 0 || null == _workspace || null == _workspace.ApplicationController)
            {
                return;
            }
            _workspace.ApplicationController.ConfigureHardware(_presets[index]);
        }

        private void PointerButtonClick(object sender, EventArgs e)
        {
            SetActiveTool(EditTool.NullTool);
        }

        private void MarkerButtonClick(object sender, EventArgs e)
        {
            SetActiveTool(_markerTool);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lists the presets of the current device, with the one in use selected; the drop-down
        /// is empty and disabled until a device is there.
        /// </summary>
        private void FillPresets()
        {
            _filling = true;
            try
            {
                _presets.Clear();
                _presetBox.Items.Clear();

                IApplicationController controller = (null != _workspace) ? _workspace.ApplicationController : null;
                if (null != controller && null != controller.DeviceConfigs)
                {
                    PresetConfig current = controller.CurrentConfig;
                    int selected = -1;
                    foreach (PresetConfig config in controller.DeviceConfigs)
                    {
                        if (selected < 0 && null != current && config.Name == current.Name)
                        {
                            selected = _presets.Count;
                        }
                        _presets.Add(config);
                        _presetBox.Items.Add(config.Name);
                    }
                    _presetBox.SelectedIndex = selected;
                }
                _presetBox.Enabled = _presets.Count > 0;
            }
            finally
            {
                _filling = false;
            }
        }

        private void SetActiveTool(EditTool tool)
        {
            _activeTool = tool;
            UpdateToolButtons();
            ApplyActiveTool();
        }

        private void ApplyActiveTool()
        {
            if (null != _workspace && null != _workspace.ActiveView)
            {
                _workspace.ActiveView.ActiveTool = _activeTool;
            }
        }

        private void UpdateToolButtons()
        {
            _pointerButton.Checked = (_activeTool == EditTool.NullTool);
            _markerButton.Checked = (_activeTool == _markerTool);
        }

        #endregion
    }
}
