using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.WorkflowProcessor.Common;

/// <summary>
/// SHA-256 over the bytes of the files, taken in path order so that the order they are given in
/// does not matter; a file that does not exist adds nothing.
/// </summary>
public sealed class SourceFileHasher : ISourceFileHashingService
{
    public IEnumerable<byte> ComputeHash(IEnumerable<string> sourceFiles)
    {
        using var hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
        foreach (var file in sourceFiles.Where(File.Exists).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            hash.AppendData(File.ReadAllBytes(file));
        return hash.GetHashAndReset();
    }
}
