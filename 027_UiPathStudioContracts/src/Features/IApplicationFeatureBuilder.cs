using System;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Entitlements;
using UiPath.Studio.Contracts.Governance;

namespace UiPath.Studio.Contracts.Features
{
    public enum LicenseSku
    {
        // Developer starter kit
        LegacyCitizenDeveloper,
        // Developer power kit
        LegacyAutomationDeveloper
    }

    public interface IGenericValueApplicationFeatureBuilder<TValue>
    {
        IFirstAvailableValueSyntax<TValue> GetGovernedValue(IGovernedValue<TValue> governedValue);
    }

    public interface IBooleanApplicationFeatureBuilder : IBooleanFeatureConditionSyntax
    {
        IBooleanFeatureAndSyntax HasEdition(StudioEdition edition); 
        IBooleanFeatureAndSyntax HasEdition(Predicate<StudioEdition> editionPredicate);
        IBooleanFeatureAndSyntax HasEntitlement(EntitlementDefinition entitlement);
        IBooleanFeatureAndSyntax HasGovernedValue(IGovernedValue<bool> governedValue);
        IBooleanFeatureAndSyntax HasGovernedValue(Func<bool> governanceExpression);
        IBooleanFeatureAndSyntax HasCustomExpression(Func<bool> customExpression); 
        IBooleanFeatureAndSyntax HasLicenseSku(LicenseSku license, bool skipEntitlementsCheck = false);

        IBooleanFeatureAndSyntax HasLicenseSku(Predicate<LicenseSku?> licensePredicate,
            bool skipEntitlementsCheck = false);


        IBooleanFeatureAndSyntax HasProfileFlag(string flag);
        IBooleanFeatureAndSyntax HasProteusFlag(ProteusFlagDefinition flag);
        IBooleanFeatureAndSyntax HasProfileKey(Predicate<string> profileKeyPredicate);
        IBooleanApplicationFeatureBuilder Not();
    }

    public interface IFeatureValueSourceBase
    {
        SourceId[] SourceIds { get; }
    }

    public interface IFeatureValueSource<T> : IFeatureValueSourceBase
    {
        PartialFeatureValue<T> GetCurrentValue();

        Task<PartialFeatureValue<T>> GetValueAsync(CancellationToken ct);
    }

    public interface IBooleanFeatureOrSyntax : IBuilderToken
    {
        IBooleanFeatureConditionSyntax Or();
    }

    public interface IBooleanFeatureAndSyntax: IBooleanFeatureConditionSyntax
    {
        IBooleanApplicationFeatureBuilder And(); 
    }

    public interface IBooleanFeatureConditionSyntax : IBuilderToken, INotAvailableReasonBuilder
    {
        IBooleanFeatureOrSyntax Condition(Action<IBooleanApplicationFeatureBuilder> groupLogic);
        IBuilderToken Fallback(Func<bool> getFallbackValue);
    }

    public interface INotAvailableReasonBuilder
    {
        /// <summary>
        /// Not available reason is a message shown to users when is trying to enable a feature (ex. Replicate, Autopilot)
        /// but are not allowed to. This happens when a <see cref="IBooleanFeatureConditionSyntax.Condition"/> or condition group filtering has evaluated to False.
        ///
        /// Please specify a reason sentence instead of a word in case you know the condition level that triggers the filtering can't be negated. Not a mandatory rule, but a UI message approach that applies for upper layers.
        /// </summary>
        IBooleanFeatureAndSyntax WithNotAvailableReason(Func<string> getReason);
    }

    public interface IBuilderToken
    {
    }

    public interface IFirstAvailableValueSyntax<TValue>  : IBuilderToken
    {
        IGenericValueApplicationFeatureBuilder<TValue> OrElse();
    }
}
