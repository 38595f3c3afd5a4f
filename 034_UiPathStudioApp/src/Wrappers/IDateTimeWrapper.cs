/*
 * Exposes a current DateTime value through an interface property named Now.
 */
using System;

namespace UiPath.Studio.App.Wrappers;

public interface IDateTimeWrapper
{
    public DateTime Now { get; }
}
