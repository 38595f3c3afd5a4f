/*
 * Makes Json.NET treat every property the default resolver finds as plain data. It un-ignores each
 * one, drops any per-property converter, and names it by its member name instead of any configured
 * JSON name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

#pragma warning disable 1591

namespace UiPath.Studio.App.Serialization
{
    public sealed class IgnoreJsonAttributesResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var props = base.CreateProperties(type, memberSerialization);
            foreach (var prop in props)
            {
                prop.Ignored = false;
                prop.Converter = null;
                prop.PropertyName = prop.UnderlyingName;
            }

            return props;
        }
    }
}
