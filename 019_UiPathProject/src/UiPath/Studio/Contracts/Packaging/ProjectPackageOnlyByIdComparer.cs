/*
 * Treats two packages as equal when their ids match exactly, whatever their versions. A null
 * package or a null id counts as a missing id; two missing ids are equal and hash to 0, which
 * keeps hashing consistent with Equals.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Packaging
{
    public sealed class ProjectPackageOnlyByIdComparer : IEqualityComparer<ProjectPackage>
    {
        public bool Equals(ProjectPackage x, ProjectPackage y)
        {
            if (x?.Id is null
                && y?.Id is null)
                return true;
            if (x?.Id is null
                || y?.Id is null)
                return false;
            return x.Id.Equals(y.Id);
        }

        public int GetHashCode(ProjectPackage obj) => obj?.Id?.GetHashCode() ?? 0;
    }
}
