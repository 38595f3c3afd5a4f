/*
 * A positional record holding a robot's id, optional type and name.
 */
using System;
using UiPath.Service.Api;
    
namespace UiPath.Models;
    
public record RobotParameters(Guid RobotId, RobotType? RobotType, string RobotName );
