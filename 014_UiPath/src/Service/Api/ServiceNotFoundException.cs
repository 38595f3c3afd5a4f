/*
 * Exception reporting that the robot service host is not running, using the localized
 * ServiceNotFound message.
 */
using System;

namespace UiPath.Service.Api
{
    public class ServiceNotFoundException : Exception
    {
        public ServiceNotFoundException() : base(Properties.Resources.ServiceNotFound) { }
    }
}
