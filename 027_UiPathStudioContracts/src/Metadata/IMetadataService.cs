/*
 * Accepts metadata sources one at a time or in batches, each reporting success asynchronously. It
 * raises an event that carries an added source and says whether collection is enabled; None is the
 * default analyzer metadata type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Metadata
{
  public enum AnalyzerMetadataType {
    None,
    Application
  }

  public interface IMetadataService
  {
    event EventHandler<MetadataSource> MetadataAdded;

    bool IsMetadataCollectionEnabled { get; }

    Task<bool> AddMetadataSource(MetadataSource metadataSource);

    Task<bool> AddMetadataSources(IReadOnlyCollection<MetadataSource> metadataSources);
  }
}
