/*
 * Lets the user drag one control at a time with the mouse, keeping it inside its parent.
 * WireControl hooks a control's Click. Clicking the control makes it the active one: the mouse
 * handlers and the move cursor are taken off the previous control and put on this one. Mouse down
 * records the grab point. Mouse move repositions the control so that point stays under the
 * pointer, clamped to the parent's client area. Mouse up ends the drag and restores the saved
 * cursor.
 */
using System;
using System.Windows.Forms;
using KCards;

namespace KCards
{
    public class MoverOnly
    {

        #region --------------------------Private Variables ---------------------------------
        /// <summary>
        /// True only between mouse down and mouse up on the active control; mouse moves outside
        /// that span change nothing.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// The grab point is kept in the control's own coordinates, so the pointer's offset within
        /// the control stays fixed during the drag.
        /// </summary>
        private int startx;
        private int starty;
        /// <summary>
        /// The cursor the active control had before it was selected; it is put back on mouse up, on
        /// deselection, on Remove and when another control is selected.
        /// </summary>
        private Cursor oldCursor;
        private Control m_control;
        /// <summary>
        /// Unlike m_control, this keeps the last selected control after DeselectControl clears
        /// m_control.
        /// </summary>
        private Control m_SelectedControl;
        #endregion

        #region ------------------------Constructor and Handlers-----------------------------
        public MoverOnly()
        { }
        #endregion
        #region -------------------------Properties -----------------------------------------
        public void WireControl(Control ctl)
        {
            ctl.Click += new EventHandler(SelectControl);
        }
        public void UnWireControl(Control ctl)
        {
            ctl.Click -= new EventHandler(SelectControl);
        }
        /// <summary>
        /// Unhooks the previous control first, so only one control ever receives drag events.
        /// Selecting the same control again unhooks it and hooks it again. The sender must be a
        /// Control, or the cast throws.
        /// </summary>
        public void SelectControl(object sender, EventArgs e)
        {
            if(m_control!=null)
            {
                m_control.Cursor = oldCursor;
                m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                m_control = null;
            }
            m_control=(Control) sender;
            m_control.MouseDown += new MouseEventHandler(ctl_MouseDown);
            m_control.MouseMove += new MouseEventHandler(ctl_MouseMove);
            m_control.MouseUp += new MouseEventHandler(ctl_MouseUp);
            oldCursor = m_control.Cursor;
            m_control.Cursor = Cursors.SizeAll;
            m_SelectedControl = m_control;
        }
        private void DeselectControl(object sender,EventArgs e)
        {
            if (m_control != null)
            {
                m_control.Cursor = oldCursor;
                m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                m_control=null;
            }
        }
        public Control SelectedControl
        {
            get { return m_SelectedControl; }
        }
        #endregion
        #region ---------------------------Event Handlers -----------------------------------------
        /// <summary>
        /// Only restores the cursor and leaves the mouse handlers attached. A control must have
        /// been selected first, because m_control is dereferenced.
        /// </summary>
        public void Remove()
        {
            m_control.Cursor = oldCursor;
        }
       
        private void ctl_MouseDown(object sender, MouseEventArgs e)
        {
            dragging = true;
            startx = e.X;
            starty = e.Y;
        }

        private void ctl_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                m_control.Cursor = Cursors.SizeAll;
                // The new position is the current position plus how far the pointer has moved from
                // the grab point; for example Left 30, e.X 25 and startx 10 give 45.
                int X = m_control.Left + e.X - startx;
                int Y = m_control.Top + e.Y - starty;
                int W = m_control.Width;
                int H = m_control.Height;
                // A negative X becomes 0, and a right edge past the parent is pulled back; for
                // example parent width 200, W 50 and X 170 give 150. A control wider than its
                // parent gets a negative X from the second branch.
                X = X < 0 ? 0 : X + W > m_control.Parent.ClientRectangle.Width ? m_control.Parent.ClientRectangle.Width - W : X;
                Y = Y < 0 ? 0 : Y + H > m_control.Parent.ClientRectangle.Height ? m_control.Parent.ClientRectangle.Height - H : Y;
                m_control.Left = X;
                m_control.Top = Y;
            }
        }
        private void ctl_MouseUp(object sender, MouseEventArgs e)
        {
            dragging = false;
            m_control.Cursor = oldCursor;
        }
        #endregion
    }
}
