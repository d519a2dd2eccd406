/*
 * Displays one train synergy: its icon for the current level, the count of cars with its tag, its
 * name and the thresholds for each level. InitGUISynergy finds any unassigned widgets and hooks
 * the hover handlers, and UpdateGUISynergy loads a synergy and recomputes its level. Hovering
 * moves and fills the shared hover info panel on MainCanvasController. The hover handlers read
 * soTrainSynergyText, so UpdateGUISynergy must have run before the pointer enters.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(MouseAction))]
public class GUISynergy : MonoBehaviour
{
    public Image bgImage;
    public Image iconImage;
    public TMP_Text carTagCount;
    public TMP_Text synergyNameText;
    public TMP_Text synergyLevelScaleText;
    public MouseAction mouseAction;

    public int level { get; private set; }

    public SOTrainSynergyText soTrainSynergyText { get; private set; }

    public void InitGUISynergy()
    {
        if (bgImage == null)
        {
            bgImage = transform.Find("background").GetComponent<Image>();
        }

        if (iconImage == null)
        {
            iconImage = transform.Find("Icon").GetComponent<Image>();
        }

        if (carTagCount == null)
        {
            carTagCount = transform.Find("text_CarTagCount").GetComponent<TMP_Text>();

        }

        if (synergyNameText == null)
        {
            synergyNameText = transform.Find("text_SynergyName").GetComponent<TMP_Text>();
        }

        if (synergyLevelScaleText == null)
        {
            synergyLevelScaleText = transform.Find("text_SynergyLevelScale").GetComponent<TMP_Text>();
        }

        if(mouseAction == null)
        {
            mouseAction = GetComponent<MouseAction>();
        }

        // These handlers are added on every call, so calling InitGUISynergy twice fires them twice
        // per hover.
        mouseAction.onMouseEnter += (eventData) => 
        {
            UpdateSynergyInfoPosition();

            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.ShowSynergyInfo(soTrainSynergyText.carTag);

            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.OffAllHighlight();
            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.HighlightSynergy(soTrainSynergyText.carTag, true);
        };

        mouseAction.onMouseExit += (eventData) =>
        {
            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.HideAllSynergyInfo();
            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.HighlightSynergy(soTrainSynergyText.carTag, false);
            Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.HighlightUpgradableAuto();
        };
    }

    public void UpdateGUISynergy(SOTrainSynergyText _soTrainSynergyText)
    {
        soTrainSynergyText = _soTrainSynergyText;

        // Neutral synergies are hidden before level is recomputed.
        if (soTrainSynergyText.carTag == ECarTag.Neutral)
        {
            gameObject.SetActive(false);
            return;
        }

        CalcSynergyLevel(_soTrainSynergyText);

        // levelColorList is indexed by level, which runs from 0 to levelScales.Count, so it needs
        // one more entry than levelScales.
        iconImage.sprite = _soTrainSynergyText.spriteList[(int)_soTrainSynergyText.levelColorList[level]];
        carTagCount.text = Singleton<GameManager>.Instance.player.train.carTagCountList[(int)_soTrainSynergyText.carTag].ToString();
        synergyNameText.text = GameManager.GetLocalizingString(_soTrainSynergyText.title, _soTrainSynergyText.title_eng);
        synergyLevelScaleText.text = MakeSynergyLevelScaleText(_soTrainSynergyText);

        // The widget is visible only while at least one car has this tag.
        if (Singleton<GameManager>.Instance.player.train.carTagCountList[(int)_soTrainSynergyText.carTag] > 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// level ends as one plus the last index whose threshold is met; with scales 2, 4, 6 and 5
    /// tagged cars it is 2, and with 1 car it is 0.
    /// </summary>
    public void CalcSynergyLevel(SOTrainSynergyText soTrainSynergyText)
    {
        level = 0;

        int carTagCount = Singleton<GameManager>.Instance.player.train.carTagCountList[((int)soTrainSynergyText.carTag)];

        for (int i = 0; i < soTrainSynergyText.levelScales.Count; i++)
        {
            if (carTagCount >= soTrainSynergyText.levelScales[i])
            {
                level = i + 1;
            }
        }
    }

    public string MakeSynergyLevelScaleText(SOTrainSynergyText soTrainSynergyText)
    {
        string scaleString = "";
        var scales = soTrainSynergyText.levelScales;

        // The threshold of the reached level is wrapped in bold white tags, so scales 2, 4, 6 at
        // level 2 read 2 > 4 > 6 with the 4 highlighted; level 0 highlights none.
        for (int i = 0; i < scales.Count; i++)
        {
            if (level == i + 1)
            {
                scaleString += "<b><color=#FFFFFF>" + scales[i].ToString() + "</color></b>";
            }
            else
            {
                scaleString += scales[i].ToString();
            }

            scaleString += " > ";
        }

        // These trims strip the last separator: the space, then the '>', then the space before it.
        // An empty list yields an empty string.
        scaleString = scaleString.TrimEnd();
        scaleString = scaleString.TrimEnd('>');
        scaleString = scaleString.TrimEnd();

        return scaleString;
    }

    public void UpdateSynergyInfoPosition()
    {
        Vector3 pos = transform.position;
        // Offsets the point right by this element's full width and up by half its height,
        // multiplied by the canvas scale to turn local rect sizes into world units.
        pos.x += ((RectTransform)transform).rect.width * Singleton<MainCanvasController>.Instance.transform.localScale.x;
        pos.y += ((RectTransform)transform).rect.height / 2f * Singleton<MainCanvasController>.Instance.transform.localScale.y;

        ((RectTransform)Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.transform).pivot = Vector2.up;
        // The panel's pivot has just been set to its top-left corner, so the position set below
        // puts that corner at the computed point and the panel extends down and to the right.
        Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.AlignVerticalLayoutGroup(TextAnchor.UpperLeft);

        Singleton<MainCanvasController>.Instance.guiTrainCarHoverSynergyInfo.transform.position = pos;
    }
}
