using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO.Abstractions;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class SyntaxTreeCache : ISyntaxTreeCache, IDisposable
{
    private static readonly NameValueCollection _defaultCacheconfig = new NameValueCollection
    {
        {"CacheMemoryLimitMegabytes", "10"},
        {"PollingInterval", TimeSpan.FromMinutes(1).ToString()}
    };
   
    private readonly IFileSystem _fileSystem;
    private readonly ICodedWorkflowFileService _codedWorkflowFileService;

    private readonly MemoryCache _cache = new("SyntaxTreeCache", _defaultCacheconfig);
    private readonly SemaphoreSlim _semaphore = new(1);

    public SyntaxTreeCache(IFileSystem fileSystem, ICodedWorkflowFileService codedWorkflowFileService)
    {
        _codedWorkflowFileService = codedWorkflowFileService;
        _fileSystem = fileSystem;
    }

    public SyntaxNode? GetSyntaxTree(string filePath)
    {
        var lockTaken = false;
        try
        {
            //check if physically exists
            if (filePath == null || !_fileSystem.File.Exists(filePath))
                return null;
            
            //check if the file was already cached
            var isCached = TryGetCachedItem(filePath, out var cachedItem).Item1;
            if(isCached)
                return cachedItem;
            
            // We need the file to be parsed and the cache assigned, if we don't wait, we can have a race condition 
            _semaphore.Wait();
            lockTaken = true;
            //the root can be null if this file contains invalid syntax
            return GetSyntaxTreeInternal(filePath);
        }
        catch (Exception e)
        {
            e.Trace();
            return null;
        }
        finally
        {
            if (lockTaken)
                _semaphore.Release();
        }
    }

    /// <summary>
    /// This methods assumes that the file exists.     
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    private SyntaxNode? GetSyntaxTreeInternal(string filePath)
    {
        var (isCached,cacheKey) = TryGetCachedItem(filePath, out var cachedItem);
        if (isCached)
            return cachedItem;
        
        //if we are here we need to parse the file and save alongside to the cache
        
        //First, remove an older version of this file and then add the latest version
        //This is safe to do because we have a lock inside this class
        foreach (var kvp in _cache)
        {
            if (kvp.Key.StartsWith(filePath))
            {
                _cache.Remove(kvp.Key);
                //since this loop isn't a for, it might be complied as a foreach and this could stop as soon as we remove the item instead of waiting for the end of the collection
                break;
            }
        }
      
        var syntaxNodeVersioned = CSharpSyntaxTree.ParseText(_codedWorkflowFileService.ReadFile(filePath, false))
            .WithFilePath(filePath).GetRoot();
        _cache.Add(cacheKey, syntaxNodeVersioned, new CacheItemPolicy{SlidingExpiration = TimeSpan.FromMinutes(5)});
        return syntaxNodeVersioned;
    }

    public IEnumerable<SyntaxNode> GetSyntaxTrees(IEnumerable<string> filePaths)
    {
        try
        {
            _semaphore.Wait();
            var syntaxNodes = new ConcurrentBag<SyntaxNode>();
            //Optimization: use the parallel loop to resolve multiple files at the same time
            Parallel.ForEach(filePaths, (source =>
            {
                if(!CodeSourceParseUtil.IsSourceValid(source))
                    return;
                
                var tree = GetSyntaxTreeInternal(source);
                if(tree is not null)
                    syntaxNodes.Add(tree);
                
            }));
            return syntaxNodes;
        }
        catch (Exception e)
        {
            e.Trace();
        }
        finally
        {
            _semaphore.Release();
        }
        return Array.Empty<SyntaxNode>();
    }
    
    /// <summary>
    /// This methods assumes that the file exists.
    /// We cannot use the cache item policy remove callback because is not synchronized
    /// If cache synchronization is needed someday, we need to introduce either Polly or StackExchange.Redis which would allow a synchronized caching
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="cachedItem"></param>
    /// <returns></returns>
    private (bool isCached, string cacheKey) TryGetCachedItem(string filePath, out SyntaxNode? cachedItem)
    {
        var lastWriteTime = _fileSystem.File.GetLastWriteTime(filePath);
        var cacheKey = $"{filePath}|{lastWriteTime.Ticks}";
        
        cachedItem = null;
        if (_cache.Get(cacheKey) is SyntaxNode item)
        {
            cachedItem = item;
            return (true, cacheKey);
        }
        return (false, cacheKey);
    }
    
    private (bool isCached, string cacheKey) TryGetCachedCodeItem(string sourceCode, out SyntaxNode? cachedItem)
    {
        var codeHash = ComputeSha256Hash(sourceCode);
        var cacheKey = $"code|{codeHash}";
        
        cachedItem = null;
        if (_cache.Get(cacheKey) is SyntaxNode item)
        {
            cachedItem = item;
            return (true, cacheKey);
        }
        return (false, cacheKey);
    }

    /// <summary>
    /// This method is used in the JIT refresh case, when we only have a source code in the code editor and haven't saved the file yet
    /// We can't use file path because it points to an invalid code file since the content of the editor is the set of truth
    /// </summary>
    public SyntaxNode? GetSyntaxTreeFromCode(string sourceCode)
    {
        if (string.IsNullOrEmpty(sourceCode))
            return null;
        
        var lockTaken = false;
        try
        {
            //check if the file was already cached
            var isCached = TryGetCachedCodeItem(sourceCode, out var cachedItem).Item1;
            if(isCached)
                return cachedItem;
            
            _semaphore.Wait();
            lockTaken = true;
            
            // Double check after acquiring semaphore
            var (isCachedAfterWait, cacheKey) = TryGetCachedCodeItem(sourceCode, out cachedItem);
            if (isCachedAfterWait)
                return cachedItem;
            
            // Check cache one more time with the cache key
            if (_cache.Get(cacheKey) is SyntaxNode cachedNode)
                return cachedNode;
            
            var syntaxNode = CSharpSyntaxTree.ParseText(sourceCode).GetRoot();
            _cache.Add(cacheKey, syntaxNode, new CacheItemPolicy{SlidingExpiration = TimeSpan.FromMinutes(5)});
            return syntaxNode;
        }
        catch (Exception e)
        {
            return null;
        }
        finally
        {
            if (lockTaken)
                _semaphore.Release();
        }
    }

    private static string ComputeSha256Hash(string input)
    {
        using var sha256 = SHA256.Create();
        var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
        var builder = new StringBuilder();
        for (var i = 0; i < bytes.Length; i++)
        {
            builder.Append(bytes[i].ToString("x2"));
        }
        return builder.ToString();
    }

    public void Dispose()
    {
        _cache.Dispose();
        GC.SuppressFinalize(this);
    }
}
