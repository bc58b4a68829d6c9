// Stand-in for the product's updater Update.exe: it only says that it was started, and ends.
static class Program
{
    static void Main()
    {
        System.Console.WriteLine("Update.exe started");
    }
}
