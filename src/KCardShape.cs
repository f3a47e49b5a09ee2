using KCards.GraphicalControls;

namespace KCards
{
    /// <summary>
    /// The shape item of a card. Its properties match ShapeProps by name.
    /// </summary>
    public class KCardShape : KShape, ICardControl
    {
        private int m_IndexOnCard;
        private bool m_NeedSendToBack;

        public int IndexOnCard { get { return m_IndexOnCard; } set { m_IndexOnCard = value; } }

        public bool NeedSendToBack { get { return m_NeedSendToBack; } set { m_NeedSendToBack = value; } }

        //Order of tab.
        public int Order { get { return TabIndex; } set { TabIndex = value; } }
    }
}
