using UnityEngine;
using CardGameTypes;

/// <summary>
/// Contract for objects that first approve, then take, a card dropped at a world position.
/// </summary>
public interface ICardReceiver
{
    bool CanReceiveACard(int a_cardIndex, Vector3 a_position);
    void ReceiveCard(GameObject a_card, Vector3 a_position);
}
