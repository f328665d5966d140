using System.Windows.Forms;

namespace Cohiba.Menus
{
    /// <summary>
    /// Draws the menus, tool bars and status bar of the application in grays.
    /// </summary>
    public class GrayToolStripRenderer : ToolStripProfessionalRenderer
    {
        public GrayToolStripRenderer()
            : base(new GrayColorTable())
        {
            RoundedEdges = false;
        }
    }
}
