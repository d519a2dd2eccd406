/*
 * Shows a popup for one edge: localized environment name, distance and environment info, with
 * storm suffixes appended. It is shown and hidden by scaling rather than by deactivation, and
 * while shown, Update keeps it above the mouse cursor.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;

public class GUIExploreEdgePopup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI routeNameText;
    [SerializeField] private TextMeshProUGUI environmentText;
    [SerializeField] private TextMeshProUGUI arrivalTimeText;
    [SerializeField] private TextMeshProUGUI EnvironmentInfoText;

    private bool isPrint;

    private Transform canvas;

    public void Initialize()
    {
        canvas = transform.parent.parent.transform;
        isPrint = false;
        Erase();
    }


    public void Print(ExploreEdge _data)
    {
        var envData = Singleton<ExploreManager>.Instance.exploreEnvironment.environmentData.GetSOEnvironmentData(_data.environment);
        isPrint = true;
        // A zero-duration tween with SetUpdate(true) ignores Time.timeScale, so the popup still
        // appears while the game is paused.
        transform.DOScale(1, 0).SetUpdate(true);
        routeNameText.text = GameManager.GetLocalizingString(envData.environmentName, envData.environmentName_eng);
        // The cast truncates, so a distance of 12.7 shows as "12Km".
        arrivalTimeText.text = ((int)_data.distance).ToString() + "Km";
        EnvironmentInfoText.text = GameManager.GetLocalizingString(envData.informationText, envData.informationText_eng);

        if (_data.isStorm)
        {
            routeNameText.text += GameManager.GetLocalizingString("(폭풍)", "(Storm)");
            EnvironmentInfoText.text += GameManager.GetLocalizingString(" + 행복도 급속 하락", " + Happiness Decrease Rapidly");
        }
        
    }


    public void Erase()
    {
        isPrint = false;
        transform.DOScale(0, 0).SetUpdate(true);
    }


    private void Update()
    {
        if(isPrint)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Five world units up keeps the popup clear of the cursor, and z is zeroed so it stays
            // on the map plane.
            pos.y += 5;
            pos.z =0;
            transform.position = pos;
        }
    }
}
