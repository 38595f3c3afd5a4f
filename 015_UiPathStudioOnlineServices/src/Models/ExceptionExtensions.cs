/*
 * Extension methods that sort exceptions from service calls into not-found, service-unavailable
 * and no-internet cases. The socket-based checks look for a SocketException at the exception
 * itself or up to two InnerException levels down. A null exception gives false in every check.
 */
using System.Net;
using System.Net.Sockets;

namespace UiPath.Studio.OnlineServices.Models
{
    public static class ExceptionExtensions
    {
        public static bool IsNotFound(this Exception exception)
        {
            // A null exception, or one that is not a CloudHttpException, gives false.
            return (exception as CloudHttpException)?.IsNotFound == true;
        }

        public static bool IsServiceUnavailable(this Exception exception)
        {
            if (exception is null)
            {
                return false;
            }
            if ((exception as CloudHttpException)?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                return true;
            }
            // Only three levels are searched. A SocketException nested deeper is not detected.
            var socketException =
                exception as SocketException
                ?? exception.InnerException as SocketException
                ?? exception.InnerException?.InnerException as SocketException;
            return socketException?.ErrorCode == 11004;
        }

        public static bool IsNoInternet(this Exception exception)
        {
            if (exception is null)
            {
                return false;
            }
            var socketException =
                exception as SocketException
                ?? exception.InnerException as SocketException
                ?? exception.InnerException?.InnerException as SocketException;

            return socketException?.ErrorCode == 11001 || socketException?.ErrorCode == 10054;
        }
    }
}
