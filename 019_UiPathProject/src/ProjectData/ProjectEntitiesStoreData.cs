/*
 * Settings for one entities store. UniqueReference and DataPath are JsonIgnore, so they are never
 * written. Clone copies only ServiceDocument and Namespace, so IsValid is false on a clone until
 * the other two are set again.
 */
using System;
using Newtonsoft.Json;

namespace UiPath.Project.ProjectData
{
	public sealed class ProjectEntitiesStoreData : IEntitiesStore, ICloneable
	{
		public string ServiceDocument { get; set; }
		public string Namespace { get; set; }
		public string AssemblyName { get; set; }

		[JsonIgnore]
		public string UniqueReference { get; set; }

		[JsonIgnore]
		public string DataPath { get; set; }

		public object Clone()
		{
			return new ProjectEntitiesStoreData()
			{
				ServiceDocument = this.ServiceDocument,
				Namespace = this.Namespace
			};
		}
	}
}
