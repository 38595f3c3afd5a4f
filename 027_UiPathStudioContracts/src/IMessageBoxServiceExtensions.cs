/*
 * Shortcut builders and show-helpers for message boxes: each preset takes a builder from the
 * service and sets an image, and the error and warning presets also add the open-logs and
 * copy-to-clipboard commands plus an optional exception. The Show variants build and display in
 * one call. Every method goes through null-conditional calls, so a null service or builder returns
 * null or does nothing instead of throwing.
 */
using System;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public static class IMessageBoxServiceExtensions
    {
        /// <summary>
        /// Message and title default to null, so callers may pass only an exception.
        /// </summary>
        public static IMessageBoxBuilder Error(this IMessageBoxService messageBoxService, string message = null, string title = null, Exception exception = null)
        {
            return messageBoxService?.GetBuilder(message, title)
                                     .WithImage(MessageBoxImage.Error)
                                     .WithAllCommands()
                                     .WithException(exception);
        }

        public static IMessageBoxBuilder Information(this IMessageBoxService messageBoxService, string message, string title = null)
        {
            return messageBoxService?.GetBuilder(message, title)
                                     .WithImage(MessageBoxImage.Information);
        }

        public static IMessageBoxBuilder Question(this IMessageBoxService messageBoxService, string message, string title = null)
        {
            // Only the question preset replaces the button set, with Yes and No; the others leave
            // the builder's default buttons.
            return messageBoxService?.GetBuilder(message, title)
                .WithImage(MessageBoxImage.Question)
                .WithButtonSet(MessageBoxButton.YesNo);
        }

        public static void ShowError(this IMessageBoxService messageBoxService, string errorMessage = null, string title = null, Exception exception = null)
        {
            messageBoxService?.Error(errorMessage, title, exception).Show();
        }

        public static void ShowInformation(this IMessageBoxService messageBoxService, string message, string title = null)
        {
            messageBoxService?.Information(message, title).Show();
        }

        /// <summary>
        /// Returns null when the service itself is null, otherwise whatever Show returns for the
        /// Yes/No dialog.
        /// </summary>
        public static bool? ShowQuestion(this IMessageBoxService messageBoxService, string text, string title = null)
        {
            return messageBoxService?.Question(text, title).Show();
        }

        public static void ShowWarning(this IMessageBoxService messageBoxService, string errorMessage = null, string title = null, Exception exception = null)
        {
            messageBoxService?.Warning(errorMessage, title, exception).Show();
        }

        public static IMessageBoxBuilder Warning(this IMessageBoxService messageBoxService, string message = null, string title = null, Exception exception = null)
        {
            return messageBoxService?.GetBuilder(message, title)
                                     .WithImage(MessageBoxImage.Warning)
                                     .WithAllCommands()
                                     .WithException(exception);
        }

        // Istudio builder-related extension methods
        public static IMessageBoxBuilder WithAllCommands(this IMessageBoxBuilder builder)
        {
            // Chains open-logs then copy-to-clipboard; shared by the Error and Warning presets,
            // and a null builder yields null.
            return builder?.WithOpenLogsCommand()
                           .WithCopyToClipboardCommand();
        }
    }
}
