/*
 * A placeholder spectrum view that satisfies ISpectrumView and IChanalyzerView without showing
 * anything: getters return null, zero, empty or fixed values, setters discard input, and action
 * methods do nothing. The only live behaviour is a localized display name, an empty menu list, and
 * handing itself back as the hosted control.
 */
using System.Windows.Forms;
using System.Text;

using Cohiba.Core.UI;
using Cohiba.Menus;

using RalnoVan.Utils;

namespace RalnoVan.UI.Views
{
    public class NullView : UserControl, ISpectrumView
    {
        #region Implementation of ISpectrumView

        /// <summary>
        /// Always reads null, whatever was assigned, so callers must handle a null stream.
        /// </summary>
        public Ralnovan.Core.Utils.StreamInfo Info
        {
            get { return null; }
            set { }
        }

        public Cohiba.MarkerCollection Markers
        {
            get { return null; }
            set { }
        }

        public DisplayContext DisplayContext
        {
            get { return DisplayContext.Frequency; }
            // Assignments are ignored, so the getter always reports Frequency.
            set { }
        }

        /// <summary>
        /// Returns 0 for every x, since this view has no frequency axis.
        /// </summary>
        public float GetFreqAtX(int x) { return 0f; }
        #endregion

        #region Implementation of IChanalyzerView

        public string DisplayedName
        {
            get { return ResourceService.GetString("NullView"); }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// A zero-length array rather than null lets callers loop over the menu items without a
        /// null check.
        /// </summary>
        private ToolStripItem[] _menuItems = new ToolStripItem[0];

        public ToolStripItem[] MenuItems
        {
            get { return _menuItems; }
        }

        public EditTool ActiveTool
        {
            get { return EditTool.NullTool;  }
            set { }
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void DisplayInspector(int mouseX, int mouseY, int tipX, int tipY) { }

        public void HideInspector()
        {  }

        public System.Drawing.Size InspectorSize
        {
            get { return new System.Drawing.Size(0,0); }
        }

        public void SaveSettings() { }

        /// <summary>
        /// Explicit implementation that forwards to the inherited control Name, so both report the
        /// same value.
        /// </summary>
        string IChanalyzerView.Name
        {
            get
            {
                return Name;
            }
        }

        #endregion

    }
}
