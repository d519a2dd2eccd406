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
        // The opening clip's animation events: the picture fades in, and at its end the scene moves on.
        opening.GetComponent<Animator>().AddClip("", (0f, "DarkScreenFadeIn"), (6f, "CompleteAnimation"));
        Build.Set(opening, "darkScreen", Build.Obj("DarkScreen", (Transform)null, typeof(RectTransform)).AddComponent<Image>());
    }
}
