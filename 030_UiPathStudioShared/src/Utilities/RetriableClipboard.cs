/*
 * Retries clipboard calls up to ten times, 50 ms apart, because another process can briefly hold
 * the clipboard open. Every exception is traced. Those that IsFatal reports are rethrown at once,
 * and any other exception leads to another attempt.
 */
using System;
using System.Threading;
using System.Windows;
using UiPath.Shared;

namespace UiPath.Studio.Shared.Utilities
{   
    /// <summary>
    /// Utility class to avoid clipboard issues over multiple threads
    /// </summary>
    ///<see href="https://stackoverflow.com/questions/68666/clipbrd-e-cant-open-error-when-setting-the-clipboard-from-net"/>
    public static class RetriableClipboard 
    {
        private const int RetryCount = 10;
        private const int SleepTime = 50;

        /// <summary>
        /// Returns false after ten failed attempts, having slept about 500 ms in total.
        /// </summary>
        public static bool SetText(string text) 
        {
            for (var i = 0; i < RetryCount; i++)
            {
                try 
                {
                    Clipboard.SetText(text);
                    return true;
                }
                catch (Exception e) 
                {
                    e.Trace();
                    if (e.IsFatal())
                        throw;
                    Thread.Sleep(SleepTime);
                }
            }
            return false;
        }

        public static string GetText() 
        {
            return Retry(Clipboard.GetText);
        }

        public static IDataObject GetDataObject() 
        {
            return Retry(Clipboard.GetDataObject);
        }

        /// <summary>
        /// Returns the first result that does not throw, which may itself be null. After ten
        /// failures it also returns null.
        /// </summary>
        private static T Retry<T>(Func<T> function) where T : class 
        {
            for (var i = 0; i < RetryCount; i++)
            {
                T result;
                try
                {
                    result = function();
                }
                catch (Exception e) 
                {
                    e.Trace(nameof(function));
                    if (e.IsFatal())
                        throw;
                    Thread.Sleep(SleepTime);
                    continue;
                }
                return result;
            }
            return null;
        }
    }
}
