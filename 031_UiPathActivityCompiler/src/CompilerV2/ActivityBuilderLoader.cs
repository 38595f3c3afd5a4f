/*
 * Loads workflow XAML into an ActivityBuilder, reusing XamlSchemaContext instances across calls
 * from a thread-safe pool. The static constructor runs before any load. Each load takes a pooled
 * context or creates one, reads through it, and returns it to the pool in finally, whether the
 * load succeeded or threw.
 */
using System;
using System.Activities;
using System.Activities.Presentation.Annotations;
using System.Activities.XamlIntegration;
using System.Collections.Concurrent;
using System.IO;
using System.Xaml;
using UiPath.ActivityCompiler.Exceptions;
using UiPath.ActivityCompiler.Properties;
using UiPath.WorkflowProcessor.Common.Exceptions;

namespace UiPath.ActivityCompiler.CompilerV2
{
    public static class ActivityBuilderLoader
    {
        static ActivityBuilderLoader()
        {
            // Without this call loading fails if the xaml contains ViewState.
            Annotation.GetAnnotationText(new object());
        }

        /// <summary>
        /// A context is removed from the pool while it is in use, so concurrent loads never share
        /// one; the pool never shrinks and ends at the peak number of concurrent loads.
        /// </summary>
        private static readonly ConcurrentBag<XamlSchemaContext> XamlSchemaContextsPool = new ConcurrentBag<XamlSchemaContext>();

        public static ActivityBuilder LoadFromFile(string file)
        {
            // Reads the whole file as text; file errors here escape unwrapped, unlike parse
            // failures.
            string content = File.ReadAllText(file);
            return LoadFromString(content);
        }

        public static ActivityBuilder LoadFromString(string content)
        {
            var schemaContext = XamlSchemaContextsPool.TryTake(out var cachedSchemaContext) ? cachedSchemaContext : new XamlSchemaContext();
            try
            {
                object wfObj;
                using (var stringReader = new StringReader(content))
                using (var xamlReader = new XamlXmlReader(stringReader, schemaContext))
                using (var builderReader = ActivityXamlServices.CreateBuilderReader(xamlReader, schemaContext))
                    wfObj = XamlServices.Load(builderReader);

                // A failed cast here is caught below and wrapped with the other load errors.
                return (ActivityBuilder) wfObj;
            }
            catch (Exception exception)
            {
                // Only the first inner message is appended; the original exception stays attached
                // as the inner exception.
                string errorMessage = exception.Message;
                
                if(exception.InnerException != null)
                {
                    errorMessage += " " + exception.InnerException.Message;
                }

                throw new UiPathLocalizedException(
                    string.Format(Resources.Unable_to_create_activity_builder_for_document, errorMessage),
                    exception);
            }
            finally
            {
                XamlSchemaContextsPool.Add(schemaContext);
            }
        }
    }
}
