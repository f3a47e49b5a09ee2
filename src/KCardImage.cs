using System.Drawing;
using System.Windows.Forms;

namespace KCards
{
    /// <summary>
    /// The picture item of a card: the picture is the control's background image. Its
    /// properties match PictureProps by name.
    /// </summary>
    public class KCardImage : Panel, ICardControl
    {
        private int m_IndexOnCard;
        private bool m_NeedSendToBack;
        private string m_ImageLocation;

        public KCardImage()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        public int IndexOnCard { get { return m_IndexOnCard; } set { m_IndexOnCard = value; } }

        public bool NeedSendToBack { get { return m_NeedSendToBack; } set { m_NeedSendToBack = value; } }

        //Order of tab.
        public int Order { get { return TabIndex; } set { TabIndex = value; } }

        public Image Image { get { return BackgroundImage; } set { BackgroundImage = value; } }

        public ImageLayout ImageLayout { get { return BackgroundImageLayout; } set { BackgroundImageLayout = value; } }

        //Path of the file the picture was loaded from.
        public string ImageLocation { get { return m_ImageLocation; } set { m_ImageLocation = value; } }
    }
}
