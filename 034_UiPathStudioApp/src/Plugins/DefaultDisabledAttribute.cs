/*
 * Member-less marker attribute that can be applied only to assemblies.
 */
using System;

namespace UiPath.Studio.App.Plugins
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class DefaultDisabledAttribute : Attribute
    {
    }
}
