/*
 * Holds an account's company name and logical name as a mutable record.
 */
namespace UiPath.Studio.OnlineServices.Models;

public record AccountUserDto
{
    public string CompanyName { get; set; }

    public string AccountLogicalName { get; set; }
}
