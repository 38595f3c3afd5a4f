/*
 * A non-generic base that can only be reset, and a typed provider that lists supported references
 * and gets, generates, deletes, loads and saves user templates, mostly through Try methods that
 * return success.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface ITemplateProvider
    {
        void Reset();
    }

    public interface ITemplateProvider<TTemplate> : ITemplateProvider where TTemplate : ITemplate
    {


        IReadOnlyCollection<TemplateReference> SupportedTemplateReferences { get; }

        TTemplate GetTemplate(string id);

        TTemplate GenerateTemplate(string filePath);

        bool TryDeleteTemplate(string id);

        bool TryLoadUserTemplate(string folderPath, out TemplateReference templateReference);

        bool TryLoadUserTemplate(string folderPath, TemplateSource source, out TemplateReference templateReference);

        bool TrySaveUserTemplate(TTemplate template);

        /// <summary>
        /// Writes JSON into a given directory and is paired with TryDeleteUserTemplateJson on the
        /// same directory.
        /// </summary>
        bool TrySaveUserTemplateJson(TTemplate template, string destinationDir);

        bool TryDeleteUserTemplateJson(string destinationDir);
    }
}
