using System.Drawing;
using System.Windows.Forms;

namespace KCards.GraphicalControls
{
    /// <summary>
    /// A list of colour swatches holding the named colours sorted by hue, with one always
    /// selected.
    /// </summary>
    public class KColorPallete : ListBox
    {
        public KColorPallete()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Items.AddRange(KColorPicker.NamedColors().ToArray());
            //Remove the first color.
            Items.RemoveAt(0);
            SelectedIndex = 0;
        }

        //Draws each item as a swatch of its colour and outlines the selected one.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            using (Brush filler = new SolidBrush((Color)Items[e.Index]))
                e.Graphics.FillRectangle(filler, e.Bounds);
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
        }
    }
}
