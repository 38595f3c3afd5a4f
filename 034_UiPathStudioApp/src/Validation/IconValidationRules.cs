/*
 * Validates a package icon setting. The named entry is read from the parameters and passed,
 * together with the injected file system, to PackageIconUtils.CheckUrl, whose result is returned
 * unchanged. An entry that can't be read gives InternalErrorResult.
 */
using UiPath.Studio.App.Utils;
using System.IO.Abstractions;

namespace UiPath.Studio.App.Validation
{
    public sealed class IconValidationRules : NewFileSystemItemValidationBase
    {
        public IconValidationRules(IFileSystem fileSystem,IAsyncValidator asyncValidator) 
            : base(fileSystem, asyncValidator)
        {
        }

        /// <summary>
        /// Sets the rule arguments.
        /// </summary>
        /// <param name="iconMember">Icon member.</param>
        public IconValidationRules WithArguments(string iconMember)
        {
            _rule = parameters => CheckIcon(parameters, iconMember);

            return this;
        }

        private IValidationResult CheckIcon(Dictionary<string, object?> parameters, string iconMember)
        {
            if (!TryGetMemberValue(parameters, iconMember, out string icon))
                return ValidationResult.InternalErrorResult;

            return PackageIconUtils.CheckUrl(icon, _fileSystem);
        }
    }
}
