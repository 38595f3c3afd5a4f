using System.Collections.Generic;

namespace UiPath.StudioWeb.StudioCommon.Bindings.Json;

/// <summary>
/// Binding values or arguments by contract name.
/// </summary>
public class ValueDefDictionary : Dictionary<string, ValueDef>
{
}
