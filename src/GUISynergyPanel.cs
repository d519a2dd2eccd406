using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Rows are matched to soTrainSynergyTexts by index, so that list must hold at least as many
/// entries as guiSynergies.
/// </summary>
public class GUISynergyPanel : MonoBehaviour
{
    public List<SOTrainSynergyText> soTrainSynergyTexts = new List<SOTrainSynergyText>();
    public List<GUISynergy> guiSynergies = new List<GUISynergy>();
    public List<Sprite> raritySprites = new List<Sprite>();
    private List<GUISynergy> guiSynergyListForSorting = new List<GUISynergy>();
    // 시너지 정렬을 위함
    #region CompareForSynergySorting
    public int CompareForSynergySorting(GUISynergy guiSynergy1, GUISynergy guiSynergy2)
    {
        // Orders rows by the color of their current level, highest cast value first; equal colors
        // compare as equal.
        if ((int)guiSynergy1.soTrainSynergyText.levelColorList[guiSynergy1.level] >
            (int)guiSynergy2.soTrainSynergyText.levelColorList[guiSynergy2.level])
        {
            return -1;
        }
        else if (guiSynergy1.soTrainSynergyText.levelColorList[guiSynergy1.level] ==
                 guiSynergy2.soTrainSynergyText.levelColorList[guiSynergy2.level])
            return 0;
        else
            return 1;
    }
    #endregion

    // 주어진 SOTrainSynergyTexts에 맞춰 GUISynergies의 각 항목들을 업데이트함
    #region UpdateGUISynergyPanel
    public void UpdateGUISynergyPanel()
    {
        for (int i = 0; i < guiSynergies.Count; i++)
        {
            guiSynergies[i].UpdateGUISynergy(soTrainSynergyTexts[i]);
            MainCanvasController.Instance.guiTrainCarHoverSynergyInfo.UpdateSynergyInfo(soTrainSynergyTexts[i].carTag);
        }
        // Sorting happens after every update, because a level change can change the color rank of
        // any row.
        SortGUISynergies();
    }
    #endregion

    #region Start
    private void Start()
    {
        InitGUISynergyPanel();
        UpdateGUISynergyPanel();
    }
    #endregion

    // GUI 시너지 초기화
    #region InitGUISynergyPanel
    private void InitGUISynergyPanel()
    {
        for (int i = 0; i < guiSynergies.Count; i++)
        {
            guiSynergies[i].InitGUISynergy();
        }

        //시너지 소팅을 위한 guiSynergiesList 초기화
        guiSynergyListForSorting = guiSynergies.ToList<GUISynergy>();

        //train car hover list 업데이트
        MainCanvasController.Instance.guiTrainCarHoverSynergyInfo.InitGUITrainCarHoverSynergyInfo();

        //초기 업데이트
        UpdateGUISynergyPanel();

        //델리게이트 연결
        GameManager.Instance.player.train.AddOrDeleteTrainCarAction += UpdateGUISynergyPanel;
    }
    #endregion

    // 시너지 패널 컴포넌트(UI) 순서 변경
    #region SortGUISynergies
    private void SortGUISynergies()
    {
        guiSynergyListForSorting.Sort(CompareForSynergySorting);

        for (int i = 0; i < guiSynergyListForSorting.Count; i++)
        {
            // Sibling order is what the layout shows, so index 0 in the sorted list becomes the
            // top row.
            guiSynergyListForSorting[i].transform.SetSiblingIndex(i);
        }
    }
    #endregion
}
