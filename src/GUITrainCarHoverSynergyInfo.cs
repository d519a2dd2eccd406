using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info list beside the synergy panel: one entry per synergy (from the panel's texts), made from
/// infoPrefab with the children "Title", "Scale" and "Highlight". Entries are shown one at a time
/// on hover; a highlighted entry has its "Highlight" child on.
/// </summary>
public class GUITrainCarHoverSynergyInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject infoPrefab;

    private Dictionary<ECarTag, GameObject> infos = new Dictionary<ECarTag, GameObject>();
    private Dictionary<ECarTag, SOTrainSynergyText> texts = new Dictionary<ECarTag, SOTrainSynergyText>();

    public void InitGUITrainCarHoverSynergyInfo()
    {
        foreach (SOTrainSynergyText text in Singleton<MainCanvasController>.Instance.guiSynergyPanel.soTrainSynergyTexts)
        {
            if (text.carTag == ECarTag.Neutral || infos.ContainsKey(text.carTag))
                continue;
            GameObject info = Instantiate(infoPrefab, transform);
            info.name = text.carTag.ToString();
            info.SetActive(false);
            info.transform.Find("Highlight").gameObject.SetActive(false);
            infos.Add(text.carTag, info);
            texts.Add(text.carTag, text);
            UpdateSynergyInfo(text.carTag);
        }
    }

    /// <summary>
    /// Writes the name with the train's count of that tag, and the level scales.
    /// </summary>
    public void UpdateSynergyInfo(ECarTag _carTag)
    {
        if (!infos.TryGetValue(_carTag, out GameObject info))
            return;
        SOTrainSynergyText text = texts[_carTag];
        info.transform.Find("Title").GetComponent<TMP_Text>().text = GameManager.GetLocalizingString(text.title, text.title_eng) + " " + CarTagCount(_carTag);
        info.transform.Find("Scale").GetComponent<TMP_Text>().text = string.Join(" > ", text.levelScales);
    }

    public void ShowSynergyInfo(ECarTag _carTag)
    {
        HideAllSynergyInfo();
        if (infos.TryGetValue(_carTag, out GameObject info))
            info.SetActive(true);
    }

    public void HideAllSynergyInfo()
    {
        foreach (GameObject info in infos.Values)
            info.SetActive(false);
    }

    public void HighlightSynergy(ECarTag _carTag, bool _on)
    {
        if (infos.TryGetValue(_carTag, out GameObject info))
            info.transform.Find("Highlight").gameObject.SetActive(_on);
    }

    public void OffAllHighlight()
    {
        foreach (ECarTag carTag in infos.Keys)
            HighlightSynergy(carTag, false);
    }

    /// <summary>
    /// Highlights the synergies that one more car of their tag would raise to the next level.
    /// </summary>
    public void HighlightUpgradableAuto()
    {
        foreach (ECarTag carTag in infos.Keys)
            HighlightSynergy(carTag, texts[carTag].levelScales.Contains(CarTagCount(carTag) + 1));
    }

    public void AlignVerticalLayoutGroup(TextAnchor _anchor)
    {
        GetComponent<VerticalLayoutGroup>().childAlignment = _anchor;
    }

    private int CarTagCount(ECarTag _carTag)
    {
        return Singleton<GameManager>.Instance.player.train.carTagCountList[(int)_carTag];
    }
}
