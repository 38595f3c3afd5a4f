/*
 * Shape of a JSON list of activity bindings: each binding ties a key and type to activity ids,
 * string values, arguments and nested sub-bindings of the same shape.
 */
using System.Collections.Generic;

namespace UiPath.ActivityCompiler.Bindings.Models
{
    internal class ActivityBinding
    {
        public List<string> Activities { get; set; }
        public string Type { get; set; }
        public string Key { get; set; }
        public Dictionary<string, string> Values { get; set; }
        public Dictionary<string, object> Arguments { get; set; }
        public List<ActivityBinding> SubBindings { get; set; }
    }

    internal class ActivitiesBindingsJsonModel
    {
        public List<ActivityBinding> ActivityBindings { get; set; }
    }
}
