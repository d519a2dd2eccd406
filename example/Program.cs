// The start: does the engine's part for the game's scripts, headless, from typed input.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
