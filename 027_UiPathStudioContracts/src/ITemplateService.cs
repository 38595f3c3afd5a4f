using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ITemplateService
    {
        IDisposable RegisterTemplateProvider<TemplateType>(ITemplateProvider<TemplateType> templateProvider)
            where TemplateType : ITemplate;

        IEnumerable<string> GetSupportedTemplateIds<TemplateType>(string location = null) where TemplateType : ITemplate;
        TemplateType GetTemplate<TemplateType>(string id) where TemplateType : ITemplate;
        TemplateType GenerateTemplate<TemplateType>(string filePath) where TemplateType : ITemplate;
        TemplateType LoadUserTemplate<TemplateType>(string templateFolder) where TemplateType : ITemplate;
        event EventHandler TemplatesUpdated;
        void SaveProjectAsTemplate(IProject project);
        /// <summary>
        /// Get a valid template icon for a project based on exiting templates . If no match was found, return null.
        /// </summary>
        string GetTemplateIconUriForProject(IProject project);
        void DeleteTemplate<TemplateType>(string key) where TemplateType : ITemplate;

        /// <summary>
        /// Saves a <see cref="IProjectTemplate"/> to the <paramref name="destinationDir"/> as a json file.
        /// </summary>
        void SaveUserTemplateJson(IProjectTemplate template, string destinationDir);

        /// <summary>
        /// Deletes the json file of a <see cref="IProjectTemplate"/>
        /// </summary>
        void DeleteUserTemplateJson(string destinationDir);

        /// <summary>
        /// Rescan folders for known templates, re-registers them in the <see cref="ITemplateFactory"/>
        /// </summary>
        Task ScanForTemplates();

        /// <summary>
        /// Triggers TemplatesUpdated event
        /// </summary>
        void NotifyTemplatesUpdated();

        /// <summary>
        /// Registers a static template scanning handler (known folders)
        /// </summary>
        void RegisterTemplateSource<TTemplate>(ITemplateSource<TTemplate> source) where TTemplate : ITemplate;

        bool ContainsTemplate<TTemplate>(string folder) where TTemplate : ITemplate;
    }
}
