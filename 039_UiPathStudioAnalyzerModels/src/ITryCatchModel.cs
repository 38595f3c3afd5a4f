/*
 * Models a try/catch activity as a try body, its catch blocks and a finally body.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface ITryCatchModel : IActivityModel
{
    IActivityModel TryBlock { get; }
    IEnumerable<ICatchBlockModel> Catches { get; }
    IActivityModel FinallyBlock { get; }
}
