// Stand-in for the training platform's server (filled in by the platform's issue).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
