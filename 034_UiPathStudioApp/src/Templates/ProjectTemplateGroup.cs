/*
 * Keeps an ordered list of project templates that callers add to and remove from, and enumerates
 * them in insertion order. Clone builds a new group with its own list holding the same template
 * objects, so later membership changes in one group don't reach the other.
 */
using System.Collections;
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Templates
{
    public sealed class ProjectTemplateGroup : IProjectTemplateGroup
    {
        private readonly List<IProjectTemplate> _members = new List<IProjectTemplate>(0);

        public void AddMember(IProjectTemplate template)
        {
            _members.Add(template);
        }

        public void RemoveMember(IProjectTemplate template)
        {
            // Add allows duplicates; Remove drops only the first equal entry and does nothing when
            // the template is absent.
            _members.Remove(template);
        }

        public IProjectTemplateGroup Clone()
        {
            var r = new ProjectTemplateGroup();
            r._members.AddRange(_members);
            return r;
        }

        public IEnumerator<IProjectTemplate> GetEnumerator()
        {
            return _members.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _members.GetEnumerator();
        }
    }
}
