namespace KCards
{
    /// <summary>
    /// An item placed on a card. IndexOnCard and NeedSendToBack are saved with the item, so
    /// Open can restore the front-to-back order.
    /// </summary>
    public interface ICardControl
    {
        int IndexOnCard { get; set; }
        bool NeedSendToBack { get; set; }
    }
}
