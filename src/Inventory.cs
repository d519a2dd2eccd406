using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's cards, in their order under cardParent.
/// </summary>
public class Inventory : MonoBehaviour
{
    public List<InventoryCard> inventoryCards = new List<InventoryCard>();
    [SerializeField] private InventoryCard cardPrefab;
    [SerializeField] private Transform cardParent;
    [SerializeField] private int maxCardCount = 8;

    /// <summary>
    /// At the cap a car moved from the train is refused (null) with the sell text; a card the game
    /// gives or loads is kept past the cap.
    /// </summary>
    public InventoryCard AddCard(SOTrainCar _soTrainCar, bool _isGiven)
    {
        if (!_isGiven && inventoryCards.Count >= maxCardCount)
        {
            NoticeManager.Instance.ShowSellText();
            return null;
        }
        InventoryCard card = Instantiate(cardPrefab, cardParent);
        card.Init(_soTrainCar);
        inventoryCards.Add(card);
        UpdateOrder();
        CheckFull();
        return card;
    }

    public void RemoveCard(InventoryCard _card)
    {
        inventoryCards.Remove(_card);
        Destroy(_card.gameObject);
        UpdateOrder();
        CheckFull();
    }

    public void MoveCard(InventoryCard _card, int _order)
    {
        inventoryCards.Remove(_card);
        inventoryCards.Insert(Mathf.Clamp(_order, 0, inventoryCards.Count), _card);
        UpdateOrder();
    }

    /// <summary>
    /// Past the cap the sell text shows and the inventory counts as full (Escape is held off) until
    /// the cards are back at the cap.
    /// </summary>
    private void CheckFull()
    {
        Singleton<GameManager>.Instance.isInventoryFull = inventoryCards.Count > maxCardCount;
        if (Singleton<GameManager>.Instance.isInventoryFull) NoticeManager.Instance.ShowSellText();
        else NoticeManager.Instance.HideSellText();
    }

    private void UpdateOrder()
    {
        for (int i = 0; i < inventoryCards.Count; i++)
        {
            inventoryCards[i].transformOrder = i;
            inventoryCards[i].name = "Card" + i;
            inventoryCards[i].transform.SetSiblingIndex(i);
        }
    }
}
