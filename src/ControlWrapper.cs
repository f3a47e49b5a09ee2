using System.Windows.Forms;
using KCards;

namespace KCards
{
    public struct ControlWrapper
    {
        public Control Control;
        public int GroupID;

        public void MoveLeftBy(int value)
        {
            int left = Control.Left;
            int width = Control.Width;
            int top = Control.Top;
            int height = Control.Height;
            Control.SetBounds(left + value, top, width, height);
        }
        public void SizeWidthBy(int value)
        {
            int left = Control.Left;
            int width = Control.Width;
            int top = Control.Top;
            int height = Control.Height;
            Control.SetBounds(left, top, width + value, height);
        }
        public void MoveTopBy(int value)
        {
            int left = Control.Left;
            int width = Control.Width;
            int top = Control.Top;
            int height = Control.Height;
            Control.SetBounds(left, top + value, width, height);
        }
        public void SizeHeightBy(int value)
        {
            int left = Control.Left;
            int width = Control.Width;
            int top = Control.Top;
            int height = Control.Height;
            Control.SetBounds(left, top, width, height + value);
        }
    }
}
