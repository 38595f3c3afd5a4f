/*
 * Pairs an edition with a subscription code; it converts implicitly to and from a bare edition and
 * orders by edition alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UiPath.Shared;

namespace UiPath.Studio.Contracts.Licensing
{
    public record struct EditionWithDetails(Edition Edition, string SubscriptionCode) : IComparable<EditionWithDetails>
    {
        public static implicit operator Edition(EditionWithDetails editionWithDetails)
            => editionWithDetails.Edition;

        /// <summary>
        /// The empty code means a value made from a bare edition prints as the edition name.
        /// </summary>
        public static implicit operator EditionWithDetails(Edition edition)
            => new(edition, String.Empty);

        /// <summary>
        /// The subscription code is shown only for an undefined edition with a non-blank code.
        /// </summary>
        public override string ToString()
            => Edition == Edition.Undefined && !SubscriptionCode.IsNullOrWhiteSpace() ? SubscriptionCode : Edition.ToString();

        /// <summary>
        /// Values with different codes can compare as zero even though record equality tells them
        /// apart.
        /// </summary>
        public int CompareTo(EditionWithDetails other)
            => Edition.CompareTo(other.Edition);
    }
}
