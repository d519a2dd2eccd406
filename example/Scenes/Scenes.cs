using UnityEngine;

// One builder a scene: each makes the objects, components and inspector values that the scene's
// scripts look up or are wired to, as the editor's scene would hold them.
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Opening", Opening);
        Engine.RegisterScene("Title", Title);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Main", Main);
        Engine.RegisterScene("Tutorial", Tutorial);
        Engine.RegisterScene("Ending", Ending);
    }
}
