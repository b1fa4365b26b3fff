public enum Difficulty
{
    None,
    Casual,
    Advenced
}
