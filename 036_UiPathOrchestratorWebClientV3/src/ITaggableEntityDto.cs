/*
 * Contract shared by DTOs that carry a nullable long Id and a read-only list of TagDto tags.
 */
namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    public interface ITaggableEntityDto
    {
        long? Id { get; set; }
    
        System.Collections.Generic.IReadOnlyList<TagDto> Tags { get; set; }
    }
}
