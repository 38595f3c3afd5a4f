/*
 * Holds a settable template group and reports expression-language and target-framework support,
 * including which frameworks are supported.
 */
using System.Collections.Generic;

using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
	public interface IQueryProjectTemplateGroup
	{
        IProjectTemplateGroup Group { get; set; }

        bool GetHasMultiExpressionLanguageSupport();
        bool GetHasMultiTargetSupport();

        IReadOnlyCollection<TargetFramework> GetSupportedTargetFrameworks();
    }
}
