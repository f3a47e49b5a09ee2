/*
 * A Label used as a card's text item: it stores its card position and send-to-back flag as plain
 * fields, maps Order onto the tab index, turns a horizontal alignment into a top-row text
 * alignment, and reads Transparent from the back colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace KCards
{
    /// <summary>
    /// The text item of a card. Its properties match TextProps by name.
    /// </summary>
    public class KCardTextBox : Label, ICardControl
    {
        private int m_IndexOnCard;
        private bool m_NeedSendToBack;
        private HorizontalAlignment m_Align;

        public KCardTextBox()
        {
            // Lets the label take focus, which a Label otherwise refuses.
            SetStyle(ControlStyles.Selectable, true);
        }

        public int IndexOnCard { get { return m_IndexOnCard; } set { m_IndexOnCard = value; } }

        public bool NeedSendToBack { get { return m_NeedSendToBack; } set { m_NeedSendToBack = value; } }

        //Order of tab.
        public int Order { get { return TabIndex; } set { TabIndex = value; } }

        public HorizontalAlignment Align
        {
            get { return m_Align; }
            set
            {
                m_Align = value;
                // Center, or any value besides Left and Right, gives TopCenter, so text always
                // sits on the top row.
                if (value == HorizontalAlignment.Left) TextAlign = ContentAlignment.TopLeft;
                else if (value == HorizontalAlignment.Right) TextAlign = ContentAlignment.TopRight;
                else TextAlign = ContentAlignment.TopCenter;
            }
        }

        public bool Transparent
        {
            get { return BackColor == Color.Transparent; }
            // Clearing it restores the Control default back colour, not the colour that was set
            // before.
            set { BackColor = value ? Color.Transparent : DefaultBackColor; }
        }
    }
}
