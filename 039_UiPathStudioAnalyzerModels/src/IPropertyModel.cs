using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// A property of an activity that is not an argument; it may hold arguments and properties of its own.
/// </summary>
public interface IPropertyModel : IMemberModel
{
    IReadOnlyCollection<IArgumentModel> Arguments { get; }
    IReadOnlyCollection<IPropertyModel> Properties { get; }
}
