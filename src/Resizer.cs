/*
 * Provides a plain white control with a single-line border. It is double-buffered so it draws
 * without flicker, and it adds no behavior of its own.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace KCards
{
    public class Resizer : UserControl
    {
        #region ------------------------------------------Constructor--------------------------------------
        public Resizer()
        {
            this.BackColor = System.Drawing.Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
        }
        #endregion
    }
}
