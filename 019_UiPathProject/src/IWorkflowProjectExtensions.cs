/*
 * Keeps a project's web service list and entities store list free of duplicates. Web services are
 * matched by namespace and stores by service document. Adding a web service does nothing when one
 * with the same namespace already exists, while adding a store replaces an existing one. Each
 * remove method returns what it took out.
 */
using System.Linq;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.Project
{
    public static class IWorkflowProjectExtensions
    {
        public static void AddWebService(this IWorkflowProject workflowProject, IWebServiceFileManager webServiceFileManager, IProjectWebService projectWebService)
        {
            if (projectWebService is null) return;

            // The result is null when the project or its WebServices list is null; both that case
            // and a match stop the add.
            var existing = workflowProject?.WebServices?.Any(w => w?.Namespace == projectWebService.Namespace);
            if (existing is null or true)
                return;

            // The service document is the file manager's relative path for the namespace with
            // ".json" appended.
            workflowProject?.WebServices?.Add(new ProjectWebServiceData
            {
                Namespace = projectWebService.Namespace,
                ServiceDocument = $"{webServiceFileManager.GetRelativePath(projectWebService.Namespace)}.json",
                WebDocumentUri = projectWebService.WebDocumentUri,
                UniqueReference = projectWebService.UniqueReference
            });
        }

        public static IProjectWebService RemoveWebService(this IWorkflowProject workflowProject, IWebServiceFileManager webServiceFileManager, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return null;

            var projectWebService = workflowProject.WebServices?.FirstOrDefault(w => w?.Namespace == name);
            if (projectWebService is null)
                return null;

            // The full service is loaded through the file manager before its entry is removed, so
            // the caller gets back more than the bare list entry.
            var service = webServiceFileManager.LoadProjectService(projectWebService, workflowProject.ProjectDirectory);
            workflowProject.WebServices?.Remove(projectWebService);
            return service;
        }

        public static void AddEntitiesStore(this IWorkflowProject workflowProject, ProjectEntitiesStoreData store)
        {
            if (store?.ServiceDocument is null)
                return;

            // Removing first turns this into an upsert: a store with the same service document is
            // replaced rather than added twice.
            RemoveEntitiesStore(workflowProject, store.ServiceDocument);
            workflowProject.EntitiesStores?.Add(store);
        }

        public static IEntitiesStore RemoveEntitiesStore(this IWorkflowProject workflowProject, string serviceDocument)
        {
            // Returns null when no store matches or when the list itself is null.
            var store = workflowProject.EntitiesStores?.FirstOrDefault(s => s.ServiceDocument == serviceDocument);
            if (store is not null)
                workflowProject.EntitiesStores?.Remove(store);
            return store;
        }
    }
}
