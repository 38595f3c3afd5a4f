/*
 * Exception handling contract: a handler declares which exception type it covers, a predicate
 * filter and a Handle method. The generic form adds a typed callback and filter, and its
 * contravariant TException lets a handler for a base exception serve a derived one.
 */
using System;

namespace UiPath.Studio.Shared.MVVM.Services
{
    public delegate bool ExceptionPredicate(Exception exception);

    public interface IExceptionHandler
    {
        Type ExceptionType { get; }

        ExceptionPredicate Filter { get; }

        void Handle(Exception exception);
    }

    public interface IExceptionHandler<in TException> : IExceptionHandler where TException : Exception
    {
        void OnException(TException exception);

        Func<TException, bool> GetFilter();
    }
}
