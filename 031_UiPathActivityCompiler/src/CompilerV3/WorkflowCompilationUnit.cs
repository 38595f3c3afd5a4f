/*
 * Carries one workflow's paths, its generated class and its factory classes from code generation
 * to per-workflow compilation.
 */
namespace UiPath.ActivityCompiler.CompilerV3;

using System.Collections.Generic;
using System.Collections.Concurrent;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Utils;

internal class WorkflowCompilationUnit
{
    public string? RelativePath { get; set; }
    public string? AbsolutePath { get; set; }
    public CodeItem WorkflowCode { get; set; }
    /// <summary>
    /// Nullable here, but SplitProjectCompiler.Compile dereferences this and AbsolutePath with the
    /// null-forgiving operator, so both must be set.
    /// </summary>
    public IReadOnlyCollection<CodeItem>? FactoriesCode { get; set; }
}
