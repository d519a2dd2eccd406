/*
 * Builds the ending's camera, storm, letterbox boxes, text and end UI as loose objects and hands
 * them all to one TestEndingTrigger, whose Restart and SystemExit back the two buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The ending: the camera widens, the storm moves, the letterbox closes, the text fades in and
    // then the restart and exit buttons show.
    static void Ending()
    {
        var camera = Build.Obj("Main Camera", (Transform)null).AddComponent<Camera>();
        camera.fieldOfView = 60f;
        var storm = Build.Obj("Storm", (Transform)null).transform;
        var canvas = Build.Obj("Canvas", (Transform)null, typeof(RectTransform));
        var lower = Build.Obj("LowerBox", canvas).AddComponent<RectTransform>();
        // The lower and upper boxes start 300 units below and above the canvas centre.
        lower.anchoredPosition = new Vector2(0f, -300f);
        var upper = Build.Obj("UpperBox", canvas).AddComponent<RectTransform>();
        upper.anchoredPosition = new Vector2(0f, 300f);
        TMP_Text text = Build.Text("Text", canvas, "The End");
        // The text starts fully transparent, so Describe reports it with alpha=0 until it fades
        // in.
        text.color = new Color(1f, 1f, 1f, 0f);
        var ui = Build.Obj("EndingUI", canvas, typeof(RectTransform));
        // The end UI starts hidden, and both buttons are built under it while it is hidden.
        ui.SetActive(false);

        var trigger = Build.Obj("EndingTrigger", (Transform)null).AddComponent<TestEndingTrigger>();
        trigger._camera = camera;
        trigger._storm = storm;
        trigger._lowerBox = lower;
        trigger._upperBox = upper;
        trigger._EndingUI = ui;
        trigger._text = text;
        Build.Obj("Restart", ui, typeof(RectTransform)).AddComponent<Button>().onClick.AddListener(trigger.Restart);
        Build.Obj("Exit", ui, typeof(RectTransform)).AddComponent<Button>().onClick.AddListener(trigger.SystemExit);
    }
}
