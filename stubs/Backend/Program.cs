// Stands in for the app's server: hosts the built front end and answers its API and hub.
namespace Backend;

public static class Program
{
    public static void Main(string[] args) => StandInServer.Build(args).Run();
}
