/// <summary>
/// The names of the scenes the game loads.
/// </summary>
public static class Scenes
{
    public const string Title = "Title";
    public const string Map = "Map";
    public const string Gameplay = "Gameplay";
}
