/*
 * Exposes the graphical color palette control under the KCards namespace, adding no behavior.
 */
using System.Windows.Forms;

namespace KCards 
{
    class KColorPallete:KCards.GraphicalControls.KColorPallete
    {
        public KColorPallete()
            : base()
        { }
    }
}
