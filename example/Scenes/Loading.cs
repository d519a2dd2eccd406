/*
 * Builds the loading scene's canvas and gives each loading component, through Build.Set by field
 * name, the image, text, asset and timing values it reads.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The loading screen: the fade, a tip from the tips asset, the turning icon and its typed label.
    static void Loading()
    {
        var canvas = Build.Obj("Canvas", (Transform)null, typeof(RectTransform));
        Build.Set(canvas.AddComponent<LoadingSceneManager>(), "dark", Build.Obj("Dark", canvas, typeof(RectTransform)).AddComponent<Image>());

        var tip = Build.Text("Tip", canvas);
        var tips = tip.gameObject.AddComponent<LoadingText>();
        // The tips come from one asset loaded from Resources. Each tip gets a 3 second wait and
        // half-second fades.
        Build.Set(tips, "soLoadingText", Resources.Load<SOLoadingText>("ScriptableObjects/LoadingText"));
        Build.Set(tips, "text", tip);
        Build.Set(tips, "waitTime", 3f);
        Build.Set(tips, "fadeTime", 0.5f);

        var icon = Build.Obj("Icon", canvas, typeof(RectTransform), typeof(Image));
        var turn = icon.AddComponent<LoadingSceneIcon>();
        Build.Set(turn, "img", icon.GetComponent<Image>());
        // A linear curve from (0,0) to (1,1), so the icon component's eased progress moves evenly
        // over its half-second rotate time.
        Build.Set(turn, "curve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
        Build.Set(turn, "rotateTime", 0.5f);
        Build.Set(turn, "waitTime", 0.5f);

        // The typed label is a child of the icon, with a 0.1 typing time and a 1 second wait.
        var label = Build.Text("IconText", icon);
        var typing = label.gameObject.AddComponent<LoadingIconUnderText>();
        Build.Set(typing, "text", label);
        Build.Set(typing, "typingTime", 0.1f);
        Build.Set(typing, "waitTime", 1f);
    }
}
