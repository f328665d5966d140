/*
 * Supplies the colours that ToolStripProfessionalRenderer paints with. Each overridden property
 * returns one of five fixed grays, so bars, drop-downs, image margins, hovered, pressed and
 * checked items and separators come out in grays. Where begin, middle and end return the same
 * shade, the area is flat rather than shaded.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cohiba.Menus
{
    /// <summary>
    /// The colours of <see cref="GrayToolStripRenderer"/>: light gray bars, a darker gray for
    /// items under the pointer or pressed, and plain gray borders and separators.
    /// </summary>
    public class GrayColorTable : ProfessionalColorTable
    {
        #region Private Fields

        /// <summary>
        /// Equal red, green and blue make each a neutral gray. The levels fall from 240 and 212 for
        /// bars, through 196 for items under the pointer and 168 for pressed items, to 128 for
        /// borders, so each state reads darker than the one before it.
        /// </summary>
        private static readonly Color _barLight = Color.FromArgb(240, 240, 240);
        private static readonly Color _barDark = Color.FromArgb(212, 212, 212);
        private static readonly Color _selected = Color.FromArgb(196, 196, 196);
        private static readonly Color _pressed = Color.FromArgb(168, 168, 168);
        private static readonly Color _border = Color.FromArgb(128, 128, 128);

        #endregion

        #region Bars

        /// <summary>
        /// Begin and middle share the light gray and the end is darker, so a tool bar shades from
        /// 240 to 212.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get { return _barLight; }
        }

        public override Color ToolStripGradientMiddle
        {
            get { return _barLight; }
        }

        public override Color ToolStripGradientEnd
        {
            get { return _barDark; }
        }

        /// <summary>
        /// The border uses the same shade as the gradient's end, so it blends into the bar's darker
        /// side.
        /// </summary>
        public override Color ToolStripBorder
        {
            get { return _barDark; }
        }

        /// <summary>
        /// Begin and end are equal, so the menu bar is flat light gray with no gradient.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get { return _barLight; }
        }

        public override Color MenuStripGradientEnd
        {
            get { return _barLight; }
        }

        public override Color StatusStripGradientBegin
        {
            get { return _barLight; }
        }

        /// <summary>
        /// Like the tool bar, the status bar runs from light to dark.
        /// </summary>
        public override Color StatusStripGradientEnd
        {
            get { return _barDark; }
        }

        public override Color ToolStripDropDownBackground
        {
            get { return _barLight; }
        }

        /// <summary>
        /// All three stops are equal, so the image margin of a drop-down is a flat band that is
        /// darker than the 240 background beside it.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get { return _barDark; }
        }

        public override Color ImageMarginGradientMiddle
        {
            get { return _barDark; }
        }

        public override Color ImageMarginGradientEnd
        {
            get { return _barDark; }
        }

        #endregion

        #region Items

        /// <summary>
        /// The hover colour for menu items; both gradient stops below repeat it, so a highlighted
        /// item is flat.
        /// </summary>
        public override Color MenuItemSelected
        {
            get { return _selected; }
        }

        public override Color MenuItemBorder
        {
            get { return _border; }
        }

        public override Color MenuBorder
        {
            get { return _border; }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get { return _selected; }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get { return _selected; }
        }

        /// <summary>
        /// At 168, pressed is darker than the 196 used for hover, so an opened menu item stands a
        /// step beyond one under the pointer.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get { return _pressed; }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get { return _pressed; }
        }

        public override Color ButtonSelectedGradientBegin
        {
            get { return _selected; }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return _selected; }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return _selected; }
        }

        public override Color ButtonSelectedBorder
        {
            get { return _border; }
        }

        public override Color ButtonPressedGradientBegin
        {
            get { return _pressed; }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get { return _pressed; }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return _pressed; }
        }

        /// <summary>
        /// Checked buttons reuse the hover gray, so a checked tool button, such as the active tool
        /// in Toolbar, looks the same as a button under the pointer.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get { return _selected; }
        }

        public override Color ButtonCheckedGradientMiddle
        {
            get { return _selected; }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get { return _selected; }
        }

        /// <summary>
        /// A separator is drawn with both colours, so dark 128 and light 240 give a dark line
        /// beside a light one.
        /// </summary>
        public override Color SeparatorDark
        {
            get { return _border; }
        }

        public override Color SeparatorLight
        {
            get { return _barLight; }
        }

        #endregion
    }
}
