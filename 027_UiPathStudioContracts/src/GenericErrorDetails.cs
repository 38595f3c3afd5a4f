/*
 * Holds the details of a reported error (activity, file, content and documentation link) and names
 * its concrete class through a Type value that the JSON converter reads back. Equality and hashing
 * use Content, ActivityId and FilePath only, so two details differing only in caption or link
 * count as equal.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Runtime.Serialization;
using UiPath.Shared.Workflow;

namespace UiPath.Studio.Contracts;

[Serializable]
[KnownType(typeof(CodeErrorsDetails))]
[JsonConverter(typeof(CodeErrorsDetailsConverter))]
public class GenericErrorDetails : IGenericErrorDetails, IEquatable<GenericErrorDetails>
{
    /// <summary>
    /// Get-only and created per instance; the full constructor copies into it with CopyFrom instead
    /// of keeping the caller's object.
    /// </summary>
    public CompositeActivityId ActivityId { get; } = new();

    public string Content { get; set; }
    public string ContentCaption { get; set; }
    public string FilePath { get; set; }
    public string DocumentationLink { get; set; }

    /// <summary>
    /// Derived from the runtime type: exactly GenericErrorDetails gives GenericErrorDetails, any
    /// subclass gives CodeErrorsDetails, written to JSON as the enum name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public GenericErrorDetailsSubType Type => GetType() == typeof(GenericErrorDetails)
        ? GenericErrorDetailsSubType.GenericErrorDetails
        : GenericErrorDetailsSubType.CodeErrorsDetails;

    public GenericErrorDetails()
    {
    }

    public GenericErrorDetails(string filePath)
    {
        FilePath = filePath;
    }

    public GenericErrorDetails(CompositeActivityId activityId, string filePath, string content = null,
        string contentCaption = null, string documentationLink = null)
    {
        ActivityId.CopyFrom(activityId);
        FilePath = filePath;
        Content = content;
        ContentCaption = contentCaption;
        DocumentationLink = documentationLink;
    }

    /// <summary>
    /// Inverse of Type for the converter: GenericErrorDetails maps to this class and every other
    /// value to CodeErrorsDetails.
    /// </summary>
    public static Type GetType(GenericErrorDetailsSubType subType)
    {
        return subType switch
        {
            GenericErrorDetailsSubType.GenericErrorDetails => typeof(GenericErrorDetails),
            _ => typeof(CodeErrorsDetails),
        };
    }

    /// <summary>
    /// Does not compare runtime types, so a CodeErrorsDetails and a GenericErrorDetails with the
    /// same three fields are equal here, unlike through Equals(object).
    /// </summary>
    public virtual bool Equals(GenericErrorDetails other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        return string.Equals(this.Content, other.Content)
               && ActivityId.Equals(other.ActivityId)
               && string.Equals(this.FilePath, other.FilePath);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return Equals((GenericErrorDetails)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = Content is null ? 0 : Content.GetHashCode();
            // Multiplying by 397 before each xor mixes the fields, and unchecked lets the product
            // wrap on overflow; the fields are settable, so changing them alters the hash of an
            // item already in a hashed collection.
            hashCode = (hashCode * 397) ^ (ActivityId == null ? 0 : ActivityId.GetHashCode());
            hashCode = (hashCode * 397) ^ (FilePath is null ? 0 : FilePath.GetHashCode());
            return hashCode;
        }
    }
}

/// <summary>
/// Member order fixes the numeric values 0 and 1; JSON carries the names instead.
/// </summary>
public enum GenericErrorDetailsSubType
{
    GenericErrorDetails,
    CodeErrorsDetails
}
