/*
 * Lets the user pick controls and then move, resize or delete them as a group. WireControl hooks a
 * control's Click to SelectControl. Each click makes that control the active one (m_control); a
 * plain click starts a new group, and a Shift-click adds the control to the group held in
 * m_ArrControls. Eight Resizer handles, plus a mover when the group has more than one member, are
 * placed in the clicked control's parent around the group's bounds. Dragging the active control
 * moves every member, and dragging a handle moves or resizes every member by the same step. The
 * handles are hidden while a drag runs and are put back by MoveHandles followed by ShowHandles on
 * mouse up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KCards {
    public class GroupBox
    {
        #region GroupBoxSizing
        /// <summary>
        /// Side length in pixels of each square handle, as passed to SetBounds in MoveHandles.
        /// </summary>
        const int BOX_SIZE = 8;
        const int MIN_SIZE = 20;

        /// <summary>
        /// The most recently clicked control. Only this control carries the mouse and key handlers,
        /// so drags and Delete start from it but act on the whole group.
        /// </summary>
        Control m_control = null;
        bool dragging = false;
        int startx;
        int starty;
        bool dragging_lbl = false;
        /// <summary>
        /// startl and startt hold the pointer's screen position at the last handle event. startw
        /// and starth are set from the handle's size on mouse down.
        /// </summary>
        int startl, startt, startw, starth;
        Color BOX_COLOR = Color.White;
        /// <summary>
        /// Handles are indexed clockwise from the top left: 0 top-left, 1 top, 2 top-right, 3
        /// right, 4 bottom-right, 5 bottom, 6 bottom-left, 7 left. This order matches the cursor
        /// table, the final_l and final_t positions, and the switch in lbl_MouseMove.
        /// </summary>
        Resizer[] lbl = new Resizer[8];
        Cursor[] arrArrow = new Cursor[] {
           
         Cursors.SizeNWSE,
         Cursors.SizeNS,
         Cursors.SizeNESW,
         Cursors.SizeWE,
         Cursors.SizeNWSE,
         Cursors.SizeNS,
         Cursors.SizeNESW,
         Cursors.SizeWE
        };
        Cursor oldCursor;
        private Control m_SelectedControl;
        /// <summary>
        /// The current group. Element 0 is the starting point for the bounding box in MoveHandles.
        /// </summary>
        private ControlWrapper[] m_ArrControls;
        private Resizer rMover;
        public GroupBox()
        {

            rMover = new Resizer();
            rMover.Cursor = Cursors.SizeAll;
            rMover.BackColor = Color.Violet;
            rMover.BringToFront();
            rMover.Enabled = false;
            rMover.BackgroundImageLayout = ImageLayout.Center;
            // Under Mono the cursor's handle is no icon and Icon.FromHandle kills the process, so
            // the mover's picture stays blank there.
            if (Type.GetType("Mono.Runtime") == null)
                rMover.BackgroundImage = Icon.FromHandle(Cursors.SizeAll.Handle).ToBitmap();

            for (int i = 0; i < 8; i++)
            {
                lbl[i] = new Resizer();

                // lbl_MouseMove reads TabIndex back to tell which handle is being dragged.
                lbl[i].TabIndex = i;
                lbl[i].Cursor = arrArrow[i];
                lbl[i].Text = "";
               
                lbl[i].BringToFront();

                lbl[i].MouseDown += new MouseEventHandler(lbl_MouseDown);
                lbl[i].MouseMove += new MouseEventHandler(lbl_MouseMove);
                lbl[i].MouseUp += new MouseEventHandler(lbl_MouseUp);

            }
        }

        /// <summary>
        /// Each call adds another Click handler, so a control should be wired once.
        /// </summary>
        public void WireControl(Control ctl)
        {
            ctl.Click += new System.EventHandler(this.SelectControl);
        }
        public Control SelectedControl
        {
            get
            {
                return m_SelectedControl;
            }
        }




        /// <summary>
        /// Clicks are ignored while a body drag is under way. Every path ends with the clicked
        /// control as m_control, with the drag and key handlers moved onto it from the previous
        /// control.
        /// </summary>
        public void SelectControl(object sender, System.EventArgs e)
        {
            if (dragging)
                return;
            // remove the Resizer from the old control, if any
            if (m_control != null)
            {
                m_control.Cursor = Cursors.Default;
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {

                    // Grows the array by one and copies the old entries over. An item that is
                    // already in the group is not added a second time.
                    ControlWrapper[] newArr = new ControlWrapper[m_ArrControls.Length + 1];
                    for (int i = 0; i < m_ArrControls.Length; i++)
                        newArr[i] = m_ArrControls[i];
                    newArr[newArr.Length - 1].Control = (Control)sender;
                    // newArr is always built, but it replaces the group only when sender is not
                    // already a member; clicking a member again keeps the size the same while
                    // still making that member active.
                    if (!Array.Exists(m_ArrControls, delegate(ControlWrapper w) { return w.Control == sender; }))
                        m_ArrControls = newArr;

                    // A new delegate for the same instance and method compares equal, so -=
                    // removes the handler added when this control was selected.
                    m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                    m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                    m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                    m_control.KeyUp -= new KeyEventHandler(ctl_KeyUp);
                    m_control = null;
                }
                else
                {
                    m_control.MouseDown -= new MouseEventHandler(ctl_MouseDown);
                    m_control.MouseMove -= new MouseEventHandler(ctl_MouseMove);
                    m_control.MouseUp -= new MouseEventHandler(ctl_MouseUp);
                    m_control.KeyUp -= new KeyEventHandler(ctl_KeyUp);
                    m_control = null;
                    m_ArrControls = new ControlWrapper[1];
                    m_ArrControls[0].Control = (Control)sender;
                }
            }
            else
            {
                m_control = (Control)sender;
                m_ArrControls = new ControlWrapper[1];
                m_ArrControls[0].Control = (Control)sender;
            }

            m_control = (Control)sender;

            m_control.MouseDown += new MouseEventHandler(ctl_MouseDown);
            m_control.MouseMove += new MouseEventHandler(ctl_MouseMove);
            m_control.MouseUp += new MouseEventHandler(ctl_MouseUp);
            m_control.KeyUp += new KeyEventHandler(ctl_KeyUp);

            for (int i = 0; i < 8; i++)
            {

                // The handles live in the clicked control's parent, so their bounds share a
                // coordinate space with the members' Left and Top.
                m_control.Parent.Controls.Add(lbl[i]);
                
                lbl[i].BringToFront();
            }

            m_control.Parent.Controls.Add(rMover);
            rMover.BringToFront();
            MoveHandles();

            ShowHandles();


            // Remove puts this cursor back on the active control.
            oldCursor = m_control.Cursor;
            m_control.Cursor = Cursors.SizeAll;
            m_SelectedControl = m_control;
        }

        /// <summary>
        /// Ends any drag and hides the handles. It does not detach the handlers or clear the group.
        /// </summary>
        public void Remove()
        {
            dragging = false;
            dragging_lbl = false;
            HideHandles();
            if (m_control != null)
                m_control.Cursor = oldCursor;
        }

        void ShowHandles()
        {

            if (m_control != null)
            {
                for (int i = 0; i < 8; i++)
                    lbl[i].Visible = true;
                // The mover appears only for groups of two or more.
                rMover.Visible = m_ArrControls.Length > 1;
            }

        }

        void HideHandles()
        {
            for (int i = 0; i < 8; i++)
                lbl[i].Visible = false;
            rMover.Visible = false;

        }
        /// <summary>
        /// Example for a single control at Left 50, Top 40, 100 by 30: l=42, t=32, w=108, h=38. The
        /// top-left handle goes at (46,36), the right handle at (146,51) and the bottom-right
        /// handle at (146,66).
        /// </summary>
        void MoveHandles()
        {

            int left = m_ArrControls[0].Control.Left,
                top = m_ArrControls[0].Control.Top,
                width = m_ArrControls[0].Control.Right - left,
                height = m_ArrControls[0].Control.Bottom - top;

            if (m_ArrControls.Length > 1)
            {
                // For a group, width and height first collect the largest Right and Bottom, then
                // become extents once left and top are subtracted.
                width = 0;
                height = 0;
                for (int i = 0; i < m_ArrControls.Length; i++)
                {
                    if (left > m_ArrControls[i].Control.Left)
                        left = m_ArrControls[i].Control.Left;
                    if (top > m_ArrControls[i].Control.Top)
                        top = m_ArrControls[i].Control.Top;
                    if (width < m_ArrControls[i].Control.Right)
                        width = m_ArrControls[i].Control.Right;
                    if (height < m_ArrControls[i].Control.Bottom)
                        height = m_ArrControls[i].Control.Bottom;
                }
                width -= left;
                height -= top;
            }
            int l = left - 8;
            int t = top - 8;
            int w = width + 8;
            int h = height + 8;
            int inset = 4;

            int[] final_l = new int[] { l + inset, l + w / 2, l +w- inset, l + w - inset, l + w - inset, l + w / 2, l + inset, l+inset };
            int[] final_t = new int[] { t + inset, t + inset, t + inset, t + h / 2, t + h - inset, t + h - inset, t + h - inset, t + h / 2 };



            int k;
            for (k = 0; k < 8; k++)
            {
                lbl[k].SetBounds(final_l[k], final_t[k], BOX_SIZE, BOX_SIZE);
            }
            // The mover is positioned from the active control alone, not from the group's bounds.
            rMover.SetBounds(m_control.Left - 10, m_control.Top + 10, 22, 23);
        }

        private void lbl_MouseDown(object o, MouseEventArgs e)
        {

            dragging_lbl = true;
            Control c = (Control)o;


            // The start point is the pointer's screen position: under Mono a hidden handle gets
            // its moves in the coordinates of the control under the pointer. The handle stays put
            // while dragging, so each move applies the step since the last event.
            startl = Control.MousePosition.X;
            startt = Control.MousePosition.Y;



            // The handle size recorded here is not used in the resize arithmetic below.
            startw = c.Width;
            starth = c.Height;

            HideHandles();


        }

        private void lbl_MouseMove(object o, MouseEventArgs e)
        {

            Control ctrl;
            int l = 0;
            int w = 0;
            int t = 0;
            int h = 0;


            if (dragging_lbl == true)
            {
                // Rebuilds the event from the pointer's screen position, so e.X and e.Y below use
                // the same coordinates as startl and startt.
                e = new MouseEventArgs(e.Button, e.Clicks, Control.MousePosition.X, Control.MousePosition.Y, e.Delta);

                for (int i = 0; i < m_ArrControls.Length; i++)
                {
                    ctrl = m_ArrControls[i].Control;
                    l = ctrl.Left;
                    w = ctrl.Width;
                    t = ctrl.Top;
                    h = ctrl.Height;


                    // A left or top handle moves the edge by the step and shrinks the size by the
                    // same step. For handle 7 with a step of 5 pixels to the right, each member
                    // gets MoveLeftBy(5) and SizeWidthBy(-5). Right and bottom handles only grow
                    // the size by the step.
                    int k = ((Resizer)o).TabIndex;
                    switch (k)
                    {
                        case 0:

                            l = e.X - startl;
                            w = e.X - startl;

                            t = e.Y - startt;
                            h = e.Y - startt;
                            m_ArrControls[i].SizeWidthBy(-w);
                            m_ArrControls[i].MoveLeftBy(l);
                            m_ArrControls[i].MoveTopBy(t);
                            m_ArrControls[i].SizeHeightBy(-h);
                            break;
                        case 1:

                            t = e.Y - startt;
                            h = e.Y - startt;
                            m_ArrControls[i].MoveTopBy(t);
                            m_ArrControls[i].SizeHeightBy(-h);

                            break;
                        case 2:

                            w = e.X - startl;
                            t = e.Y - startt;
                            h = e.Y - startt;
                            m_ArrControls[i].SizeWidthBy(w);
                            m_ArrControls[i].MoveTopBy(t);
                            m_ArrControls[i].SizeHeightBy(-h);

                            break;
                        case 3:
                            w = e.X - startl;
                            m_ArrControls[i].SizeWidthBy(w);
                            break;
                        case 4:
                            w = e.X - startl;
                            t = e.Y - startt;
                            h = e.Y - startt;
                            m_ArrControls[i].SizeWidthBy(w);
                            m_ArrControls[i].SizeHeightBy(h);

                            break;
                        case 5:
                            h = e.Y - startt;
                            m_ArrControls[i].SizeHeightBy(h);
                            break;
                        case 6:

                            l = e.X - startl;
                            w = e.X - startl;

                            t = e.Y - startt;
                            h = e.Y - startt;
                            m_ArrControls[i].SizeWidthBy(-w);
                            m_ArrControls[i].MoveLeftBy(l);
                            m_ArrControls[i].SizeHeightBy(h);
                            break;
                        case 7:
                            // Handle 7 also writes the pointer X, the member's Left and startl
                            // into the parent's Text.
                            m_control.Parent.Text = e.X + "," + ctrl.Left + "," + startl;
                            l = e.X - startl;
                            w = e.X - startl;
                            m_ArrControls[i].SizeWidthBy(-w);
                            m_ArrControls[i].MoveLeftBy(l);
                            break;
                    }

                }
                // The start is updated only after every member has been changed, so all members
                // get the same step, and the next event applies only the movement since this one.
                startl = e.X;
                startt = e.Y;
            }
        }

        private void lbl_MouseUp(object o, MouseEventArgs e)
        {


            // Clears both drag flags, then places the handles around the new bounds.
            dragging_lbl = false;
            dragging = false;
            MoveHandles();

            ShowHandles();

        }




        private void ctl_MouseDown(object o, MouseEventArgs e)
        {




            dragging = true;
            // Stored in the active control's own client coordinates; the start is never updated
            // because the control follows the pointer, so e.X - startx in ctl_MouseMove is the
            // distance by which the grab point trails the pointer.
            startx = e.X;
            starty = e.Y;


            HideHandles();


        }

        private void ctl_MouseMove(object o, MouseEventArgs e)
        {

            if (dragging == true)
            {

                int xx = e.X - startx;
                int yy = e.Y - starty;
                for (int i = 0; i < m_ArrControls.Length; i++)
                {
                    // Every member moves by the same offset, which keeps the spacing within the
                    // group.
                    m_ArrControls[i].MoveLeftBy(xx);
                    m_ArrControls[i].MoveTopBy(yy);

                }

            }

        }
        private void ctl_MouseUp(object o, MouseEventArgs e)
        {
            dragging = false;
            dragging_lbl = false;

            MoveHandles();
            ShowHandles();



        }
        private void ctl_KeyUp(object o, KeyEventArgs e)
        {
            // Delete takes every member out of its parent and leaves the group empty.
            if (e.KeyCode == Keys.Delete)
            {
                HideHandles();
                for (int i = 0; i < m_ArrControls.Length; i++)
                {
                    m_ArrControls[i].Control.Parent.Controls.Remove(m_ArrControls[i].Control);
                    m_control = null;
                }
                m_ArrControls = new ControlWrapper[0];
            }
        }
        #endregion GroupBoxSizing
    }
}
