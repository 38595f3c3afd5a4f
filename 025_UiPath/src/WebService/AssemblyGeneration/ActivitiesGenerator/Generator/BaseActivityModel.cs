/*
 * Holds the per-operation data a generator needs to emit one activity class, while subclasses
 * supply the base class and the code text. Assigning Method or Category also recomputes
 * ActivityName or Namespace, which have no public setters.
 */
using System;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator
{
    public abstract class BaseActivityModel
    {
        private const string _defaultNamespace = "UiPath.WebClient.";
        private const string _defaultLink = "https://docs.vendor.example/studio/docs/loading-web-services-in-libraries";
        private string _category;
        private string _method;

        public string ActivityName { get; private set; }

        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                // Namespace is built from Client at the moment Category is set, so Client must be
                // assigned first; later changes to Client leave Namespace unchanged.
                Namespace = $"{_defaultNamespace}{Client}Namespace";
            }
        }

        public string Client { get; set; }

        public string Endpoint { get; set; }

        public string Method
        {
            get => _method;
            set
            {
                _method = value;
                // Every assignment to Method also replaces ActivityName, which comes from the
                // TrimEnd("Async") and ToCamelCase extensions.
                ActivityName = value.TrimEnd("Async").ToCamelCase();
            }
        }

        public string Namespace { get; private set; }

        public string Request { get; set; }

        public string Response { get; set; }

        public string ServiceNamespace { get; set; }

        public string Description { get; set; }

        public string OperationId { get; set; }

        public string HelpLink { get; set; } = _defaultLink;

        public abstract string BaseClass {  get; }

        public abstract string BaseNamespace { get; set; }

        public abstract string GenerateCode();

        public virtual Type GetBaseClassType()
        {
            // A null base type causes the activity to be left out when the metadata resource is
            // built.
            return null;
        }
    }
}
