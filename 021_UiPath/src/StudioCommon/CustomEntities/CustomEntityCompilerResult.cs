/*
 * Carries the outcome of compiling custom entities; diagnostics default to an empty array rather
 * than an uninitialized default one.
 */
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;

namespace UiPath.StudioCommon.CustomEntities
{
    public record CustomEntityCompilerResult
    {
        public byte[] Bytes { get; init; }
        public SyntaxTree SyntaxTree { get; init; }
        public bool Success { get; init; }
        public ImmutableArray<Diagnostic> CompilationErrors { get; init; } = ImmutableArray<Diagnostic>.Empty;
    }
}
