/*
 * Gives the current local time through an interface, read afresh on each access.
 */
using System;

namespace UiPath.Studio.App.Wrappers
{
    public class DateTimeWrapper : IDateTimeWrapper
    {
        public DateTime Now => DateTime.Now;
    }
}
