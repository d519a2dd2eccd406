/// <summary>
/// Base for player states; it keeps the constructor's PlayerController for subclasses to read.
/// </summary>
public abstract class PlayerState : BaseState
{
    protected PlayerController Controller { private set; get; }

    public PlayerState(PlayerController controller) 
    {
        Controller = controller;
    }

}
