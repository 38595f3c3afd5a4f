/*
 * Finds activity metadata attributes by name, for attributes whose types come with the activity
 * packages and are not referenced here (for example [CustomActivityContainer(...)]).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UiPath.Studio.Workflow.Shared.Extensions;

public static class AttributeCollectionExtensions
{
    /// <summary>
    /// Returns the attributes whose type is named <paramref name="name"/>, with or without the
    /// Attribute suffix.
    /// </summary>
    public static IEnumerable<Attribute> GetActivityMetadataInfo(this AttributeCollection attributes, string name)
    {
        return attributes.OfType<Attribute>().Where(a => a.GetType().Name == name || a.GetType().Name == name + nameof(Attribute));
    }
}
