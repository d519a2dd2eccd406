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
    /// A full inventory takes no card in play and returns null; a loaded card is always added.
    /// </summary>
    public InventoryCard AddCard(SOTrainCar _soTrainCar, bool _isLoad)
    {
        if (!_isLoad && inventoryCards.Count >= maxCardCount)
        {
            NoticeManager.Instance.PrintMainNotice(GameManager.GetLocalizingString("인벤토리가 가득 찼습니다.", "The inventory is full."));
            return null;
        }
        InventoryCard card = Instantiate(cardPrefab, cardParent);
        card.Init(_soTrainCar);
        inventoryCards.Add(card);
        UpdateOrder();
        return card;
    }

    public void RemoveCard(InventoryCard _card)
    {
        inventoryCards.Remove(_card);
        Destroy(_card.gameObject);
        UpdateOrder();
    }

    public void MoveCard(InventoryCard _card, int _order)
    {
        inventoryCards.Remove(_card);
        inventoryCards.Insert(Mathf.Clamp(_order, 0, inventoryCards.Count), _card);
        UpdateOrder();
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
