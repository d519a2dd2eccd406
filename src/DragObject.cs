using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The piece under the pointer while a car or card is dragged, shown as a car (child "TrainCar")
/// or as a card (child "Card").
/// </summary>
public class DragObject : MonoBehaviour
{
    public bool isActive;

    public void TurnOnDragObject(SOTrainCar _soTrainCar, bool _isCard)
    {
        isActive = true;
        GetImage("TrainCar").sprite = _soTrainCar.sprite;
        GetImage("Card").sprite = _soTrainCar.cardSprite;
        if (_isCard) TurnCard();
        else TurnTrainCar();
    }

    public void TurnCard()
    {
        GetImage("TrainCar").gameObject.SetActive(false);
        GetImage("Card").gameObject.SetActive(true);
    }

    public void TurnTrainCar()
    {
        GetImage("Card").gameObject.SetActive(false);
        GetImage("TrainCar").gameObject.SetActive(true);
    }

    public void TurnOffDragObject()
    {
        isActive = false;
        GetImage("TrainCar").gameObject.SetActive(false);
        GetImage("Card").gameObject.SetActive(false);
    }

    private Image GetImage(string _name)
    {
        return transform.Find(_name).GetComponent<Image>();
    }
}
