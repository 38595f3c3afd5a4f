/*
 * User identity with an optional GUID key and optional email address.
 */
using System;

namespace UiPath.Service.Api;

public class UserDetails
{
    public Guid? Key { get; set; }

    public string? Email { get; set; } 
}
