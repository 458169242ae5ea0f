/// <summary>
/// Names platform kinds; its only value, Desktop, is zero.
/// </summary>
public enum Platform
{
    Desktop
}
