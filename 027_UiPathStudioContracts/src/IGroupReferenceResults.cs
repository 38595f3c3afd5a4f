/*
 * A named group of reference results, the unit that display arguments list.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
	public interface IGroupReferenceResults
	{
		string GroupName { get; }
		IEnumerable<IReferenceResult> Results { get; }
	}
}
