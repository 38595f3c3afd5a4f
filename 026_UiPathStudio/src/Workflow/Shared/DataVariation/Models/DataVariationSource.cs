/*
 * Record pairing a variation source path with its variation kind and the argument rows read from
 * it.
 */
using System.Collections.Immutable;

namespace UiPath.Studio.Workflow.Shared.DataVariation.Models;

public record DataVariationSource
{
    public DataVariationSource(string filePath, DataVariationType dataVariationType,
        ImmutableArray<DataVariationArgument> arguments)
    {
        FilePath = filePath;
        DataVariationType = dataVariationType;
        // ImmutableArray is a struct, so a default array passed in is stored as default, not as an
        // empty array.
        ArgumentList = arguments;
    }

    public string FilePath { get; }

    public DataVariationType DataVariationType { get; }

    public ImmutableArray<DataVariationArgument> ArgumentList { get; }
}
