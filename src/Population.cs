/// <summary>
/// Resource that refreshes its text each frame with the current value only, leaving out the
/// maximum.
/// </summary>
public class Population : ResourceBase
{
    protected override void Update()
    {
        if (text)
        {
            // GUI Text Update
            text.UpdateValue(currentValue);
        }
    }    
}
