/*
 * Builds message boxes fluently. GetBuilder takes the message and an optional title, and each With
 * method returns the builder, so calls can be chained. Show then displays the message box and
 * returns a nullable bool.
 */
using System;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public interface IMessageBoxService
    {
        IMessageBoxBuilder GetBuilder(string message, string title = null);
    }

    public interface IMessageBoxBuilder
    {
        bool? Show();

        IMessageBoxBuilder WithButtonSet(MessageBoxButton buttons, MessageBoxButtonCaptions captions = null);

        IMessageBoxBuilder WithCopyToClipboardCommand();

        IMessageBoxBuilder WithReportCommand();

        IMessageBoxBuilder WithDetails(string details);

        IMessageBoxBuilder WithException(Exception exception, string label = null);

        IMessageBoxBuilder WithImage(MessageBoxImage image);

        IMessageBoxBuilder WithOpenLogsCommand();

        IMessageBoxBuilder WithOwner(Window window);

        IMessageBoxBuilder WithDefaultResult(MessageBoxResult defaultResult);

        IMessageBoxBuilder WithSubHeader(string subHeader);

        IMessageBoxBuilder WithUrisAsLinks();

        /// <summary>
        /// disabledByCheckboxButtons is a MessageBoxButtonsEnum flags value, so it can name several
        /// buttons at once, such as Yes | No, which equals 6. The callback receives a nullable
        /// bool, and both optional arguments default to null.
        /// </summary>
        IMessageBoxBuilder WithCheckbox(string checkboxLabel, Action<bool?> callback,
            MessageBoxButtonsEnum? disabledByCheckboxButtons = null);
    }
}
