// Unity's part for the 3D battle (written with the battle issue).
public static class Program
{
    public static void Main(string[] args) { }
}
