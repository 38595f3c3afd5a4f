using System;
using System.ComponentModel;

namespace UiPath.Studio.App.Validation;

public interface IValidationResult : IComparable<IValidationResult>, INotifyPropertyChanged
{
    /// <summary>
    /// Gets a value indicating whether the validation was successful or not.
    /// </summary>
    bool IsError { get; }

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current <see cref="ValidationResult"/>
    /// </summary>
    /// <returns>A <see cref="string"/> that represents the current <see cref="ValidationResult"/></returns>
    string ToString();
}
