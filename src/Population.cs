/// <summary>
/// Shows only the current value, with no maximum, and never changes on its own.
/// </summary>
public class Population : ResourceBase
{
    protected override void Update()
    {
        // GUI Text Update
        text.UpdateValue(currentValue);
    }    
}
