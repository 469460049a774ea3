/// <summary>
/// Values every scene reads.
/// </summary>
public static class GlobalValue
{
    // 1 shows the buttons that give a skin for a video.
    public static int VideoAppear = 1;
}
