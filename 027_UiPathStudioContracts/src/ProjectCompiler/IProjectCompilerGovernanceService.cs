using System;
using UiPath.Studio.Contracts.Governance;

namespace UiPath.Studio.Contracts.ProjectCompiler
{
  public interface IProjectCompilerGovernanceService
  {
    /// <summary>
    /// Getter for the flag enabling the compiler optimizations. It can be overridden by Tenant Policy.
    /// </summary>
    IGovernedValue<bool> UseCompilerOptimizations { get; }

    /// <summary>
    /// Event raised when the value returned by <see cref="UseCompilerOptimizations"/> changed due to migration, deoptimization or tenant policy.
    /// </summary>
    event EventHandler GovernanceStateChanged;

    /// <summary>
    /// Decides if compiler optimizations should be used based on provided information about the migration engine and deoptimization.
    /// </summary>
    /// <returns>Flag showing if the compiler optimizations should be used or not</returns>
    bool ShouldUseCompilerOptimizations();
  }
}
