using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The opening: its animator and dark screen, and the SaveManager that lives on from here.
    static void Opening()
    {
        Build.Obj("SaveManager", (Transform)null, typeof(SaveManager));
        var opening = Build.Obj("Opening", (Transform)null, typeof(Animator)).AddComponent<OpeningManager>();
        Build.Set(opening, "openingAnimator", opening.GetComponent<Animator>());
        Build.Set(opening, "darkScreen", Build.Obj("DarkScreen", (Transform)null, typeof(RectTransform)).AddComponent<Image>());
    }
}
