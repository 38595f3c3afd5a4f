/*
 * A string value paired with a flag for whether it is an expression, copied from a
 * UseAplicationResource.
 */
using System;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Workflow.Shared.WorkflowAnalyzer
{
    [Serializable]
    public sealed class ApplicationMetadataValue : ICloneable<ApplicationMetadataValue>
    {
        public string Value { get; set; }

        public bool IsExpression { get; set; }

        /// <summary>
        /// A null source gives a null Value and IsExpression false, not an exception.
        /// </summary>
        public ApplicationMetadataValue(UseAplicationResource other)
        {
            Value = other?.Value;
            IsExpression = other?.IsExpression ?? false;
        }

        public ApplicationMetadataValue() 
        {
        }
        
        /// <summary>
        /// Copies both members into a new instance, so changing the clone leaves the original
        /// unchanged.
        /// </summary>
        public ApplicationMetadataValue Clone()
        {
            return new ApplicationMetadataValue
            {
                Value = Value,
                IsExpression = IsExpression
            };
        }
    }
}
