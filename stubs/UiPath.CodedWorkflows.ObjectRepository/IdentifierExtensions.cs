// Stand-in for the object-repository package of coded workflows: the rule by which the name of an
// object (an application, screen or element) becomes the C# identifier of its generated class.
using System.Text;
using Microsoft.CodeAnalysis.CSharp;

namespace UiPath.CodedWorkflows.ObjectRepository.Shared
{
    public static class IdentifierExtensions
    {
        /// <summary>
        /// Keeps letters, digits and underscores and turns every other character into an underscore;
        /// a name that starts with a digit, is empty or is a C# keyword gets a leading underscore.
        /// </summary>
        public static string GenerateValidIdentifier(this string name)
        {
            var identifier = new StringBuilder();
            foreach (var c in name ?? string.Empty)
            {
                identifier.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }

            if (identifier.Length == 0 || char.IsDigit(identifier[0]) || SyntaxFacts.GetKeywordKind(identifier.ToString()) != SyntaxKind.None)
            {
                identifier.Insert(0, '_');
            }

            return identifier.ToString();
        }
    }
}
