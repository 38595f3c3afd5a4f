/*
 * Turns one selected Postman collection into the C# source of a sealed activity class that derives
 * from BasePostmanActivity. GenerateCode fills a verbatim interpolated template from the
 * properties and passes each embedded text through EscapeString so it can sit inside a regular
 * string literal. It splices in constructor statements built by the two initialization helpers,
 * which emit one statement per collection variable and per environment entry. The environment
 * helper throws before any code is returned when the environment name map and the UId map
 * disagree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman
{
    /// <summary>
    /// PostmanClientInfo fills these values with an object initializer; Category, Description and
    /// ActivityName, which the template reads, come from BaseActivityModel.
    /// </summary>
    public sealed class PostmanActivityModel : BaseActivityModel
    {
        #region Overrides

        /// <summary>
        /// This is a settable override, but the template in GenerateCode hard-codes
        /// PostmanNamespace and does not read this value.
        /// </summary>
        public override string BaseNamespace { get; set; } = "UiPath.WebClient.Activities.Generator.Postman";

        public override string BaseClass => "BasePostmanActivity";

        #endregion

        #region Properties

        public string WorkspaceId { get; set; }

        /// <summary>
        /// The full JSON body fetched for the collection, embedded as a string literal in the
        /// generated constructor unless LinkedResources is set.
        /// </summary>
        public string CollectionContent { get; set; }

        public string CollectionUId { get; set; }

        public string ApiKey { get; set; }

        /// <summary>
        /// When true, the generated class gets a placeholder instead of the collection JSON, and
        /// the flag itself is written into the constructor.
        /// </summary>
        public bool LinkedResources { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Dictionary keys are unique, so each variable yields exactly one statement; null means no
        /// variable statements are emitted.
        /// </summary>
        public Dictionary<string, string> CollectionVariables { get; set; }

        /// <summary>
        /// Keyed by environment name, each value maps variable keys to values; EnvironmentsUIds
        /// must hold exactly the same names or GetEnvironmentsInitializationCode throws.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Environments { get; set; }

        public Dictionary<string, string> EnvironmentsUIds { get; set; }

        #endregion

        #region Services

        public override string GenerateCode()
        {
            // Escaping happens before the LinkedResources check; the placeholder needs no escaping
            // because it has no quote, backslash or line break.
            string collectionContentEscaped = this.EscapeString(CollectionContent);

            if (LinkedResources)
            {
                collectionContentEscaped = "<no content>";
            }
            
            // In this verbatim interpolated string, {{ and }} emit single braces and "" emits one
            // quote, so each ""{...}"" becomes a quoted literal in the output. A null value
            // interpolates as nothing and gives "". LinkedResources is lowercased because
            // bool.ToString yields True or False, which are not C# literals, so true is written as
            // true.
            return $@"namespace PostmanNamespace
            {{
                using System.ComponentModel;
                using System.ComponentModel.Design;
                using System.Collections.Generic;
                using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Code;
                [Category(""{this.EscapeString(Category)}"")]
                [DisplayName(""{this.EscapeString(DisplayName)}"")]
                [HelpKeyword(""{this.EscapeString(this.GetHelpLink())}"")]
                [Description(""{this.EscapeString(Description)}"")]
                public sealed class Postman{ActivityName}Activity : BasePostmanActivity
                {{
                    public Postman{ActivityName}Activity()
                    {{
                        Content = ""{collectionContentEscaped}"";
                        CollectionUId = ""{this.EscapeString(CollectionUId)}"";
                        ApiKey = ""{this.EscapeString(ApiKey)}"";
                        LinkedResources = { LinkedResources.ToString().ToLowerInvariant() };
                        {GetCollectionVariablesInitializationCode()}
                        {GetEnvironmentsInitializationCode()}
                    }}
                }}                
            }}";
        }

        #endregion

        #region  Private Methods

        /// <summary>
        /// Null or whitespace-only text is returned unchanged, and a null then interpolates as
        /// empty. Backslashes must be doubled first: for a"b\c the result is a\"b\\c, but doubling
        /// them last would also double the backslash added for the quote and give a\\"b, which ends
        /// the literal early. CR, LF, U+0085, U+2028 and U+2029 are C# line terminators and cannot
        /// appear raw in a regular string literal, so each one becomes an escape sequence.
        /// </summary>
        private string EscapeString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return text;
            }

            return text.Replace(@"\", @"\\")
                .Replace(@"""", @"\""")
                .Replace("\r", @"\r")
                .Replace("\n", @"\n")
                .Replace("\u0085", @"\u0085")
                .Replace("\u2028", @"\u2028")
                .Replace("\u2029", @"\u2029");
        }

        /// <summary>
        /// Builds the help keyword by plain concatenation of CollectionUId and WorkspaceId; a null
        /// part becomes empty, and neither part is URL-encoded.
        /// </summary>
        private string GetHelpLink()
        {
            return "https://postman.co/collections/" + CollectionUId + "?version=latest&workspace=" + WorkspaceId;
        }

        /// <summary>
        /// A null CollectionVariables yields an empty string, which leaves a blank line in the
        /// template. Each entry becomes one statement that adds the key only when the activity's
        /// CollectionVariables lacks it, so a key that is already present keeps its value and Add
        /// never throws on it.
        /// </summary>
        private string GetCollectionVariablesInitializationCode()
        {
            StringBuilder code = new StringBuilder();
            
            if (CollectionVariables != null)
            {
                foreach(var variable in CollectionVariables)
                {
                    code.AppendLine($@"if(!CollectionVariables.ContainsKey(""{EscapeString(variable.Key)}"")) CollectionVariables.Add(""{EscapeString(variable.Key)}"", ""{EscapeString(variable.Value)}"");");
                }
            }

            return code.ToString();
        }

        private string GetEnvironmentsInitializationCode()
        {
            // Null maps count as zero: two environments with two UIds pass, and two with one UId
            // throw. Because the counts must match, a non-null Environments with entries implies a
            // non-null EnvironmentsUIds, so the ContainsKey call below cannot run on null.
            if ((EnvironmentsUIds?.Count ?? 0) != (Environments?.Count ?? 0))
            {
                throw new InvalidOperationException("Invalid environments!");
            }
            StringBuilder code = new StringBuilder();

            if (Environments != null)
            {
                foreach (var env in Environments)
                {
                    // Equal counts do not mean equal keys: {Dev, Prod} against {Dev, Test} passes
                    // the count check but throws here at Prod.
                    if (!EnvironmentsUIds.ContainsKey(env.Key))
                    {
                        throw new InvalidOperationException("Invalid environments!");
                    }

                    // For each environment, the code registers the UId, creates the empty inner
                    // dictionary, and then emits one Add per variable. The inner dictionary must
                    // be created first because the indexer in those Adds needs it to exist.
                    code.AppendLine($@"EnvironmentsUIds.Add(""{EscapeString(env.Key)}"", ""{EscapeString(EnvironmentsUIds[env.Key])}"");");

                    code.AppendLine($@"Environments.Add(""{EscapeString(env.Key)}"", new Dictionary<string, string>());");

                    foreach(var variable in env.Value)
                    {
                        code.AppendLine($@"Environments[""{EscapeString(env.Key)}""].Add(""{EscapeString(variable.Key)}"", ""{EscapeString(variable.Value)}"");");
                    }
                }
            }

            return code.ToString();
        }

        #endregion
    }
}
