/// <summary>
/// Resource that overrides startup and per-frame update with empty bodies, so the base missing-text
/// warning and text refresh are skipped.
/// </summary>
public class Laborer : ResourceBase
{
    protected override void Awake()
    {}

    protected override void Update()
    {}
}
