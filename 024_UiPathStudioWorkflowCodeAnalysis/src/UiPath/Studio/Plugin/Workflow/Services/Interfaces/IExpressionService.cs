/*
 * Declares the expression service for the workflow plugin. It covers previews and tokenized forms
 * of an expression checked against a name-to-type context. It also covers lookups of expression,
 * autocomplete and preview providers and of activity categories, contexts and scenarios. Finally
 * it covers provider loading from an assembly container with a completion event, custom provider
 * registration, and validation of a result string.
 */
using System;
using System.Collections.Generic;

using UiPath.Activities.Contracts.CodeAnalysis;
using UiPath.Activities.Contracts.CommonScenarios;
using UiPath.Activities.Contracts.Services;
using UiPath.Studio.Shared.Assemblies;

namespace UiPath.Studio.Plugin.Workflow.Services.Interfaces
{
   public interface IExpressionService
   {
        /// <summary>
        /// expressionType is optional here but required by GetTokenizedExpression.
        /// </summary>
        IEnumerable<ExpressionPreview> GetPreviewsFor(string expression, IReadOnlyDictionary<string, Type> context, string expressionType = null);
        UiPathExpression GetTokenizedExpression(string expression, IReadOnlyDictionary<string, Type> context, string expressionType);
        IEnumerable<ExpressionProvider> GetExpressionProvidersFor(ExpressionContext container);
        IEnumerable<AutoCompleteService> GetAutoCompleteProvidersFor(Type autoCompleteType);
        IEnumerable<ExpressionPreviewProvider> GetExpressionPreviewProviders();
        IEnumerable<ActivityCategory> GetActivityCategories();
        IEnumerable<ContextDefinition> GetContextDefinitions();
        IEnumerable<ScenarioDefinition> GetScenarioDefinitions();
        void LoadProviders(IAssemblyContainer container);
        event EventHandler ProvidersLoaded;
        IEnumerable<T> GetProviders<T>();
        void RegisterCustomProvider(Type providerType, object provider);
        bool Validate(string result, object editingContext, out IEnumerable<string> errors, bool ignoreType = true);
   }
}
