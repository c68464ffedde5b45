// A blow is a data structure that represents a choice of a card and a slot to put it in.
// It may be invalid.
public class CG_Blow
{
    public CG_Blow(CardData a_card, CG_Slot a_slot)
    {
        card = a_card;
        slot = a_slot;
    }

    public CardData card { get; private set; }
    public CG_Slot slot { get; private set; }

    /// <summary>
    /// Valid only when a card is set and the slot is valid.
    /// </summary>
    public bool IsValid()
    {
        return card != null && slot.IsValid();
    }

    /// <summary>
    /// Blows match by card index and slot, not by reference.
    /// </summary>
    public bool IsEqualTo(CG_Blow a_blow)
    {
        return a_blow.card.index == card.index && a_blow.slot.IsEqualTo(slot);
    }
}
