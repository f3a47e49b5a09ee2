/*
 * Pairs a control with a group number and nudges one bound of that control at a time, either
 * position or size, by a signed amount.
 */
using System.Windows.Forms;
using KCards;

namespace KCards
{
    public struct ControlWrapper
    {
        public Control Control;
        public int GroupID;

        /// <summary>
        /// Each method passes all four bounds to SetBounds and changes one of them, so a negative
        /// value moves left or up or shrinks; for example Left 40 with value -15 gives 25.
        /// </summary>
        public void MoveLeftBy(int value)
        {
            Control.SetBounds(Control.Left + value, Control.Top, Control.Width, Control.Height);
        }
        public void SizeWidthBy(int value)
        {
            Control.SetBounds(Control.Left, Control.Top, Control.Width + value, Control.Height);
        }
        public void MoveTopBy(int value)
        {
            Control.SetBounds(Control.Left, Control.Top + value, Control.Width, Control.Height);
        }
        public void SizeHeightBy(int value)
        {
            Control.SetBounds(Control.Left, Control.Top, Control.Width, Control.Height + value);
        }
    }
}
