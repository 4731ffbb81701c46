using System.Windows.Forms;

namespace Unflickers
{
    /// <summary>
    /// A Panel drawn through a double buffer, so the frequent redraws of the grid don't flicker.
    /// </summary>
    public class UnflickerPanel : Panel
    {
        public UnflickerPanel()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
