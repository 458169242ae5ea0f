/// <summary>
/// Game-wide constants and settings.
/// </summary>
public static class Common
{
    public const int DebrisCount = 20;
    public const int DebrisAiCount = 8;

    public static bool Sound = true;
}
