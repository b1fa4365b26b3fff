public enum AudioKey
{
    Click,
    Hit,
    ColorComplete
}
