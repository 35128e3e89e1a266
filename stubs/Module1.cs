// Stand-in for the host program's Module1, which hides the program's own strings.
// SERT hands the text back as it is: it decodes nothing.
public static class Module1
{
    public static string SERT(string text, int key) => text;
}
