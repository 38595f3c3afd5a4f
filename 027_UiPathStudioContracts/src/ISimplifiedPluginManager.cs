/*
 * Returns plugin locators that offer TService; a flag chooses whether resolve failures throw.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface ISimplifiedPluginManager
    {
        IEnumerable<IServiceLocator> GetPluginLocatorsWithService<TService>(bool throwOnResolveFail = false) where TService : class;
    }
}
