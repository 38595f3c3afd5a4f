/*
 * Builds, loads or locates the compiled assembly that holds a project's global variables.
 * Definitions come from the serializer. The assembly path is the project's local variables
 * directory plus a file name derived from the serializer's reference for those definitions.
 * Generation first checks every variable type, and only when all resolve unchanged is the file at
 * that path loaded through the assembly manager. Otherwise a project with no variables gets an
 * embedded empty assembly, and the manager generates one for the rest. Projects whose output type
 * lacks global variable support get no paths.
 */
using System.IO.Abstractions;
using System.Reflection;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables.Interfaces;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGeneration;

internal sealed class GlobalVariablesGenerator : IGlobalVariablesGenerator, IJitAssemblyProvider
{
	private readonly IFileSystem _fileSystem;

	private readonly IAssemblyContainer? _assemblyContainer;

	private readonly IGlobalVariablesSerializer _variablesSerializer;

	private readonly IGlobalVariablesAssemblyManager? _assemblyManager;

	/// <summary>
	/// With this constructor _assemblyManager stays null, so internal generation can only yield the
	/// embedded empty assembly or null.
	/// </summary>
	public GlobalVariablesGenerator(IFileSystem fileSystem, IGlobalVariablesSerializer variablesSerializer, IAssemblyContainer? assemblyContainer = null)
	{
		_fileSystem = fileSystem;
		_assemblyContainer = assemblyContainer;
		_variablesSerializer = variablesSerializer;
	}

	public (string? AssemblyPath, IEnumerable<GlobalVariableDefinition> Variables) GetProjectGlobalVariables(string projectDirectory)
	{
		IEnumerable<GlobalVariableDefinition> globalVariables = _variablesSerializer.LoadGlobalVariables(projectDirectory);
		string localVariablesDirectory = GlobalVariablesPathUtils.GetLocalVariablesDirectory(_fileSystem, projectDirectory);
		string assemblyName = GlobalVariablesPathUtils.GetAssemblyName(_variablesSerializer.GetUniqueSerializationReference(globalVariables));
		// The path is null when the local variables directory is null; the definitions are
		// returned either way.
		return (AssemblyPath: localVariablesDirectory == null ? null : _fileSystem.Path.Combine(localVariablesDirectory, assemblyName + ".dll"), Variables: globalVariables);
	}

	public GlobalVariablesGenerator(IFileSystem fileSystem, IGlobalVariablesSerializer variablesSerializer, IGlobalVariablesAssemblyManager assemblyManager, IAssemblyContainer? assemblyContainer = null)
	{
		_fileSystem = fileSystem;
		_assemblyManager = assemblyManager;
		_assemblyContainer = assemblyContainer;
		_variablesSerializer = variablesSerializer;
	}

	public int GetNumberOfServices(IWorkflowProject project)
	{
		return 1;
	}

	public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
	{
		if (!project.DesignOptions.OutputType.HasGlobalVariablesSupport(project.TargetFramework))
		{
			return Array.Empty<string>();
		}
		string assemblyPath = GetProjectGlobalVariables(project.ProjectDirectory).AssemblyPath;
		if (assemblyPath == null)
		{
			return Enumerable.Empty<string>();
		}
		return new List<string> { assemblyPath };
	}

	public async ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string> progress, CancellationToken ct = default(CancellationToken))
	{
		if (ct.IsCancellationRequested || !project.DesignOptions.OutputType.HasGlobalVariablesSupport(project.TargetFramework))
		{
			return Array.Empty<string>();
		}
		Assembly assembly = (await GenerateGlobalVariablesAssembly(project.ProjectDirectory, project.ExpressionLanguage)).GeneratedAssembly;
		IEnumerable<string> result;
		// Only an assembly with a full name contributes its Location; otherwise the result is
		// empty.
		if (assembly != null && assembly.FullName != null)
		{
			result = new List<string> { assembly.Location };
		}
		else
		{
			result = Enumerable.Empty<string>();
		}
		return result;
	}

	public async Task<(Assembly? GeneratedAssembly, Dictionary<string, Type> varTypes)> GenerateGlobalVariablesAssembly(string projectDirectory, ExpressionLanguage expressionLanguage, IEnumerable<GlobalVariableDefinition>? variables)
	{
		// Uses the caller's definitions instead of loading them; a null directory or null
		// definitions gives a null path.
		string assemblyPath = GetAssemblyPath(projectDirectory, variables);
		return await GenerateGlobalVariablesAssemblyInternal(projectDirectory, expressionLanguage, assemblyPath, variables);
	}

	public async Task<(Assembly? GeneratedAssembly, Dictionary<string, Type> varTypes)> GenerateGlobalVariablesAssembly(string projectDirectory, ExpressionLanguage expressionLanguage)
	{
		var (assemblyPath, variables) = GetProjectGlobalVariables(projectDirectory);
		return await GenerateGlobalVariablesAssemblyInternal(projectDirectory, expressionLanguage, assemblyPath, variables);
	}

	private string? GetAssemblyPath(string projectDirectory, IEnumerable<GlobalVariableDefinition>? variables)
	{
		string localVariablesDirectory = GlobalVariablesPathUtils.GetLocalVariablesDirectory(_fileSystem, projectDirectory);
		if (localVariablesDirectory == null)
		{
			return null;
		}
		if (variables == null)
		{
			return null;
		}
		string assemblyName = GlobalVariablesPathUtils.GetAssemblyName(_variablesSerializer.GetUniqueSerializationReference(variables));
		return _fileSystem.Path.Combine(localVariablesDirectory, assemblyName + ".dll");
	}

	private async Task<(Assembly? GeneratedAssembly, Dictionary<string, Type> varTypes)> GenerateGlobalVariablesAssemblyInternal(string projectDirectory, ExpressionLanguage expressionLanguage, string? assemblyPath, IEnumerable<GlobalVariableDefinition>? variables)
	{
		Assembly? assembly = null;
		// Validation runs first because it rewrites definitions whose type state changes, and
		// generation then receives them. When it reports a change, the file at assemblyPath is not
		// loaded, so a new assembly is produced.
		bool typesAreValid = ValidateVariablesTypes(variables, out var varTypes);
		if (assemblyPath != null && typesAreValid)
		{
			assembly = _assemblyManager?.LoadFromPath(projectDirectory, assemblyPath);
		}
		// With no definitions, the embedded empty assembly is copied to assemblyPath instead of
		// asking the manager to generate one.
		if (assembly == null && !variables.Any())
		{
			assembly = GetCachedEmptyGlobalVariables(assemblyPath);
		}
		if (assembly == null)
		{
			assembly = _assemblyManager?.GenerateCorrespondingAssembly(expressionLanguage, projectDirectory, variables);
		}
		return (GeneratedAssembly: assembly, varTypes: varTypes);
	}

	private Assembly? GetCachedEmptyGlobalVariables(string? assemblyPath)
	{
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		string name = "UiPath.Studio.JitAssemblyCompiler.GlobalVariables.GlobalVariables.dll";
		using Stream stream = executingAssembly.GetManifestResourceStream(name);
		if (stream != null)
		{
			// The whole resource is read into memory, written to assemblyPath and loaded from that
			// file. A missing resource returns null, so the caller falls through to generation.
			byte[] array = new byte[stream.Length];
			stream.Read(array, 0, array.Length);
			_fileSystem.File.WriteAllBytes(assemblyPath, array);
			return Assembly.LoadFile(assemblyPath);
		}
		return null;
	}

	/// <summary>
	/// Maps each variable name to its resolved type and rewrites definitions whose type state
	/// changed, returning true only when none was rewritten. Example: a variable typed with a name
	/// nothing resolves is switched to string, keeps the old name in
	/// UnresolvedTypeFullyQualifiedName and loses its expression, giving false. A later run where
	/// that name resolves restores it, again giving false. A run where it still fails resolves the
	/// string type and leaves the result true.
	/// </summary>
	private bool ValidateVariablesTypes(IEnumerable<GlobalVariableDefinition> globalVariables, out Dictionary<string, Type> types)
	{
		types = new Dictionary<string, Type>();
		bool needsResolve = false;
		foreach (var item in globalVariables)
		{
			if (item.UnresolvedTypeFullyQualifiedName != null)
			{
				Type type = ResolveType(item.UnresolvedTypeFullyQualifiedName);
				if (type != null)
				{
					types[item.Name] = type;
					item.TypeFullyQualifiedName = item.UnresolvedTypeFullyQualifiedName;
					item.UnresolvedTypeFullyQualifiedName = null;
					item.Expression = null;
					needsResolve = true;
					continue;
				}
			}
			// Reached when no name was pending or the pending name still does not resolve; the
			// current type name is tried next.
			Type variableType = ResolveType(item.TypeFullyQualifiedName);
			if (variableType != null)
			{
				types[item.Name] = variableType;
				continue;
			}
			item.UnresolvedTypeFullyQualifiedName = item.TypeFullyQualifiedName;
			item.TypeFullyQualifiedName = typeof(string).AssemblyQualifiedName;
			item.Expression = null;
			needsResolve = true;
		}
		return !needsResolve;
	}

	private Type? ResolveType(string fullyQualifiedName)
	{
		// The container is asked first; Type.GetType is the fallback when the container is absent
		// or returns null.
		return _assemblyContainer?.GetType(fullyQualifiedName) ?? Type.GetType(fullyQualifiedName);
	}
}
