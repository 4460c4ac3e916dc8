// The host's part: builds the main scene and runs frames. Filled in by the start issue.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
