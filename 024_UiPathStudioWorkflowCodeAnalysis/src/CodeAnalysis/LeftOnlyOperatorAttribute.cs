/*
 * Marker with no members; IsLeftOnly looks for it on Operator fields.
 */
using System;

namespace UiPath.Studio.Workflow.CodeAnalysis.CodeAnalysis
{
    internal class LeftOnlyOperatorAttribute : Attribute
    {
    }
}
