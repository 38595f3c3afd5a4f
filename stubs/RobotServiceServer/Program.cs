// Stand-in for the robot's user service: see RobotService.cs. Usage: RobotServiceServer; it serves
// the current user's robot pipe until its standard input closes.
namespace RobotServiceServer;

public static class Program
{
    public static async Task<int> Main()
    {
        await using var robot = new RobotService();
        robot.Start();
        Console.WriteLine($"serving {UiPath.Service.Api.Communication.UserServicesPipeName}");
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}
