/*
 * Lists the statuses reported around loading web service documents, checking service names and
 * operations, compiling activities and writing files. The enum is marked Serializable, and the
 * members after CustomMessageProvided add further names, some of them defined as aliases of
 * earlier members.
 */
using System;
using System.IO.Abstractions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using System.CodeDom.Compiler;
using Microsoft.CodeAnalysis.Emit;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

[Serializable]
public enum GenerationStatus
{
   Ok,
   DuplicateService,
   DocumentLoaded,
   Bad,
   DocumentNotLoaded,
   ServiceNameNotSet,
   ServiceOperationNotFound,
   ActivitiesNotCompiled,
   InvalidDocument,
   ServiceNotFound,
   FileAccessDenied,
   ServiceNameInvalid,
   ServiceNameReserved,
   CustomMessageProvided,
   // The names the analyzer (038) and the packager (029) use.
   OK = Ok,
   /// <summary>
   /// Defined as Ok, this shares Ok's underlying value, as OK does, so all three compare equal.
   /// </summary>
   Success = Ok,
   Skipped,
   GenerationNotPerformed = Skipped,
   Error,
   FailWritingFiles,
   FileSystemFailure = FailWritingFiles
}
