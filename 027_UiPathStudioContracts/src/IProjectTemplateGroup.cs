/*
 * An enumerable group of project templates whose members can be added or removed, and which can be
 * cloned.
 */
using System.Collections.Generic;

using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Contracts
{
    public interface IProjectTemplateGroup : IEnumerable<IProjectTemplate>
    {
        void AddMember(IProjectTemplate template);

        void RemoveMember(IProjectTemplate template);

        IProjectTemplateGroup Clone();
    }
}
