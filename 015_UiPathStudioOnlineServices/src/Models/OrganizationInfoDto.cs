/*
 * Wraps account user details as the single member of an organization record.
 */
namespace UiPath.Studio.OnlineServices.Models;

public record OrganizationInfoDto
{
    public AccountUserDto AccountUserDto { get; set; }
};
