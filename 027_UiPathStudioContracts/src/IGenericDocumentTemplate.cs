/*
 * A promptable, location-aware, feature-aware document template with a XAML icon, a default file
 * name and extension, and a settable bool result.
 */
namespace UiPath.Studio.Contracts
{
	public interface IGenericDocumentTemplate : ILocationAwarePromptable, IPromptable, IDocumentTemplate, ITemplate, System.ICloneable, IHasXamlIcon, UiPath.Studio.Contracts.Features.IFeatureAware
    {
        string DefaultFileName { get; }

        string Extension { get; }

        void SetResult(bool result);
    }
}
