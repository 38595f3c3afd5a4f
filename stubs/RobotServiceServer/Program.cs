// Stand-in for the robot's user service: see RobotService.cs. Usage: RobotServiceServer [<data file>]
// (sample.json beside this file: the user signed in, the access token and the resource URLs the
// cloud hands out for that user, "{scope}" standing for the scope); it serves the current user's
// robot pipe until its standard input closes.
using System.Text.Json;
using UiPath.Service.Api;

namespace RobotServiceServer;

public sealed record SignedInUser(string Id, string UserName, string EmailAddress, string FirstName, string LastName, string AccessToken, string ResourceUrl);

public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        await using var robot = new RobotService();
        if (args.Length == 1 && JsonSerializer.Deserialize<SignedInUser>(File.ReadAllText(args[0]), JsonSerializerOptions.Web) is { } user)
            robot.SignInAs(new UserInfo(user.Id, user.UserName, user.EmailAddress, user.FirstName, user.LastName), scope => user.AccessToken, scope => user.ResourceUrl.Replace("{scope}", scope));
        robot.Start();
        Console.WriteLine($"serving {UiPath.Service.Api.Communication.UserServicesPipeName}");
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}
