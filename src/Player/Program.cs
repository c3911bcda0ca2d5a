// The start: boots the app as Unity's player would (filled in by the start's issue).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
