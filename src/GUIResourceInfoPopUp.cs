/*
 * Shows a popup listing the modifiers on an assigned resourceModBase, refreshed every frame while
 * isOpen is true. Start caches the title and two text components under "Panel", so they must exist
 * before the first refresh. Each refresh writes one rich-text row per modifier and a total, then
 * forces layout rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using DG.Tweening;

using TMPro;

public class GUIResourceInfoPopUp : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI resourceNameText;

    public bool isOpen;

    
    
    public ResourceModBase resourceModBase;

    List<ModValueModifier> modsList;
    Transform contentTransform;

    TMP_Text modDisplayer;
    TMP_Text sumDisplayer;
    TMP_Text titleUI;
    
    // Start is called before the first frame update
    void Start()
    {
        contentTransform = transform.Find("Panel/Content");
        titleUI = transform.Find("Panel/TitleTMP").GetComponent<TMP_Text>();
        
        modDisplayer = contentTransform.Find("ResourceModifier(TMP)").GetComponent<TMP_Text>();
        sumDisplayer = contentTransform.Find("SumResource(TMP)").GetComponent<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isOpen)
        {
            if (resourceModBase != null)
            {
                // The list is re-read every frame, so added or expired modifiers show up without
                // reopening.
                modsList = resourceModBase.ModValue.Mods;
                updateContent();
            }
        }
    }

    void updateContent()
    {
        string modsText = "";
        float sumValue = 0;
        string ResourceName = GameManager.GetLocalizingString("행복", "Happiness");
        string secondsLabel = GameManager.GetLocalizingString("초", "sec");
        string localizeSum = GameManager.GetLocalizingString("변화량 총합 : ", "Total : ");
        titleUI.text = ResourceName;
        for (int i = 0; i < modsList.Count; i++)
        {
            ModValueModifier mod = modsList[i];
            // Values are rounded to one decimal, e.g. 2.36 → Round(23.6)=24 → "+2.4". Negative
            // values get the reddish colour and keep their own minus sign. Timed modifiers show
            // their whole remaining seconds.
            modsText = modsText + mod.name + " : " + ((mod.Value < 0) ? "<color=#D7725B>" : "<color=white>+") + "<b>" + (Mathf.Round(mod.Value * 10f) / 10f).ToString() + 
                ((mod.time > 0) ? "(" + ((int)mod.remainingTime).ToString() + secondsLabel + ")" : "") + "\n";
            // The total adds unrounded values, so it can differ from the sum of the shown rows.
            sumValue += mod.Value;
            modsText += "</b></color>";
        }
        modDisplayer.text = modsText;
        sumDisplayer.text = localizeSum + ((sumValue < 0) ? "<color=#D7725B> " : "<color=white> ") + "<b>" + sumValue.ToString() + "</b></color>";
        // Rebuilding both layouts lets the panels resize to the new text length.
        GetComponentInChildren<UIForceRebuildLayout>().forceUpdate();
        contentTransform.GetComponent<UIForceRebuildLayout>().forceUpdate();
    }
}
