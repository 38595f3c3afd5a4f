/*
 * Contract that applies bindings to a workflow in two ways: to its ActivityBuilder, and to a
 * parsed syntax tree, returning a tree.
 */
using System.Activities;
using Microsoft.CodeAnalysis;

namespace UiPath.ActivityCompiler.Bindings.Interfaces
{
    internal interface IBindingsInjector
    {
        void ApplyPreParse(string wfRelativePath, ActivityBuilder activityBuilder);
        SyntaxTree ApplyPostParse(string wfRelativePath, SyntaxTree activitySyntaxTree, string activityDisplayName);
    }
}
