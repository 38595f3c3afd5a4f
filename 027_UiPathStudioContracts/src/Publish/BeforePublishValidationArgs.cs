/*
 * Input to a pre-publish check: a header and a file list. The list is built lazily, only when it
 * is first read.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Publish
{
    public sealed class BeforePublishValidationArgs : IBeforePublishValidationArgs
    {
        public Lazy<IReadOnlyCollection<string>> Files { get; set; }
        public string Header { get; set; }
    }
}
