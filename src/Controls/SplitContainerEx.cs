/*
 * A split container that paints normally, then outlines its splitter bar with a solid border in
 * the system scroll-bar color.
 */
using System.Windows.Forms;
using System.Drawing;

namespace G2Map.Controls
{
    public class SplitContainerEx : SplitContainer
    {
        public SplitContainerEx()
            : base()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            ControlPaint.DrawBorder(e.Graphics, this.SplitterRectangle, SystemColors.ScrollBar, ButtonBorderStyle.Solid);
        }
    }
}
