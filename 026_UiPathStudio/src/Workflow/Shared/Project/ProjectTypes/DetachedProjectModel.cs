/*
 * Merges extra assembly names into a project model's referenced assemblies and fills package paths
 * from supplied packages. It decides whether compiled objects are needed by checking for
 * subdirectories under a ".objects" folder in the project directory. Its hooks for custom template
 * data and project-data items do nothing and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared.Project.Templates;

namespace UiPath.Studio.Workflow.Shared.Project.ProjectTypes
{
    public sealed class DetachedProjectModel : WorkflowProjectModelBase
    {
	    /// <summary>
	    /// Extra assembly names, null until SetAdditionalReferencedAssemblies is called; treated as
	    /// empty when merged.
	    /// </summary>
	    IEnumerable<string> _additionalReferencedAssemblies;

	    public DetachedProjectModel(
            IWorkflowProject project, 
            WorkflowProjectModelContext commonServices) 
            : base(project, commonServices)
        {
            HasObjectsNeeded += DetachedProjectModel_HasObjectsNeeded;
        }

        public void SetAdditionalReferencedAssemblies(IEnumerable<string> referencedAssemblies)
	    {
		    _additionalReferencedAssemblies = referencedAssemblies;
	    }

	    /// <summary>
	    /// Base assemblies from all sources, followed by the extras, with duplicates removed: base
	    /// {A,B} plus extras {B,C} gives {A,B,C}. If the base lookup returns null, the extras are
	    /// returned unchanged, and they may themselves be null.
	    /// </summary>
	    public override IEnumerable<string> ReferencedAssemblies =>
		    GetAssemblies(AssemblySource.All)?.Concat(_additionalReferencedAssemblies ?? Array.Empty<string>()).Distinct() ?? _additionalReferencedAssemblies;
	    
		public void UpdateReferencePackages(IEnumerable<ExtendedPackage> packages)
		{
			// Each referenced package takes the FullPath of the supplied package with the same id
			// and version; SingleOrDefault throws if two supplied packages match one reference.
			InternalProject.ReferencedPackages.ForEach(r => r.FullPath = packages.SingleOrDefault(p => p.Package.Id == r.Id && p.Package.Version == r.Version).FullPath);
			// Paths are set before the installed list is replaced with all supplied packages.
			SetInstalledPackages(packages.Select(p=> ToProjectPackage(p)));
		}

		/// <summary>
		/// True only when the ".objects" folder exists and holds at least one subdirectory; files
		/// alone give false.
		/// </summary>
		private Task<bool> DetachedProjectModel_HasObjectsNeeded()
        {
            var objDir = _fileSystem.Path.Combine(Directory, ".objects");
            if (!_fileSystem.Directory.Exists(objDir))
                return Task.FromResult(false);

            return Task.FromResult(_fileSystem.Directory.GetDirectories(objDir).Length > 0);
        }   

        protected override IProjectTemplate AddCustomTemplateData(CustomProjectTemplate template) => null;

        protected override IProjectItem GetProjectItemFromProjectData(string projectDataField, ref IProjectItem backingField)
        {
            return null;
        }

        protected override void SetProjectItemFromProjectData(IProjectItem value, System.Action<string> setProjectDataField, ref IProjectItem backingField)
        {
        }
    }
}
