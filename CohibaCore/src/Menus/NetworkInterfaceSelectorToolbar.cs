using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RalnoVan.Utils;
using RalnoVan.WiFi;

namespace Cohiba.Menus
{
    /// <summary>
    /// A tool bar with a drop-down of the wireless adapters; the adapter chosen is the one the
    /// data provider scans for access points.
    /// </summary>
    public class NetworkInterfaceSelectorToolbar : ToolStrip
    {
        #region Private Fields

        private APDataProvider _dataProvider = null;
        private ToolStripComboBox _adapterBox;
        /// <summary>
        /// The adapters shown, in the order of the drop-down's items.
        /// </summary>
        private List<WirelessAdapter> _adapters = new List<WirelessAdapter>();
        /// <summary>
        /// Set while the tool bar fills the drop-down itself.
        /// </summary>
        private bool _filling = false;

        #endregion

        #region Constructors

        public NetworkInterfaceSelectorToolbar(IContainer container)
        {
            if (null != container)
            {
                container.Add(this);
            }

            ToolStripLabel label = new ToolStripLabel(ResourceService.GetString("WiFiAdapter"));
            label.Name = "adapterLabel";

            _adapterBox = new ToolStripComboBox();
            _adapterBox.Name = "adapterBox";
            _adapterBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _adapterBox.AutoSize = false;
            _adapterBox.Width = 250;
            _adapterBox.Enabled = false;
            _adapterBox.SelectedIndexChanged += new EventHandler(AdapterBoxSelectedIndexChanged);
            _adapterBox.DropDown += new EventHandler(AdapterBoxDropDown);

            // The items stand at the right end: the main tool bar lies over the left end.
            label.Alignment = ToolStripItemAlignment.Right;
            _adapterBox.Alignment = ToolStripItemAlignment.Right;
            Items.AddRange(new ToolStripItem[] { _adapterBox, label });
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The provider whose adapters are listed (may be null). Setting it lists its adapters with
        /// the one it scans selected.
        /// </summary>
        public APDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                _dataProvider = value;
                FillAdapters();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Adapters come and go, so the list is read again each time it opens.
        /// </summary>
        private void AdapterBoxDropDown(object sender, EventArgs e)
        {
            FillAdapters();
        }

        private void AdapterBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = _adapterBox.SelectedIndex;
            if (_filling || index < 0 || null == _dataProvider)
            {
                return;
            }
            _dataProvider.SelectedAdapter = _adapters[index];
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lists the provider's adapters with the scanned one selected.
        /// </summary>
        private void FillAdapters()
        {
            _filling = true;
            try
            {
                _adapters.Clear();
                _adapterBox.Items.Clear();
                if (null != _dataProvider)
                {
                    _adapters.AddRange(_dataProvider.Adapters);
                    foreach (WirelessAdapter adapter in _adapters)
                    {
                        _adapterBox.Items.Add(adapter.Name);
                    }
                    _adapterBox.SelectedIndex = _adapters.IndexOf(_dataProvider.SelectedAdapter);
                }
                _adapterBox.Enabled = _adapters.Count > 0;
            }
            finally
            {
                _filling = false;
            }
        }

        #endregion
    }
}
