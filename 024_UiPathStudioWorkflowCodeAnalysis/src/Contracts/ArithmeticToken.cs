/*
 * Value types carrying tokenizer output: a token's text with its kind, and a result holding the
 * tokens, a validity flag and error messages.
 */
using System.Collections.Generic;

using Microsoft.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis.Contracts
{
    public struct ArithmeticToken
    {
        public ArithmeticToken(string value, ArithmeticTokenType type)
        {
            Type = type;
            Value = value;
        }

        public ArithmeticTokenType Type { get; }
        public string Value { get; }

        public override string ToString()
        {
            // For example, an operator token renders as " + (Operator)", keeping its padding
            // spaces.
            return $"{Value}({Type})";
        }
    }

    public struct ArithmeticConditionTokenizerResult
    {
        public ArithmeticConditionTokenizerResult(IEnumerable<ArithmeticToken> tokens, bool success, IEnumerable<string> errorMesages)
        {
            Tokens = tokens;
            IsValid = success;
            ErrorMesages = errorMesages;
        }

        /// <summary>
        /// Null when tokenizing fails, and also for empty input, where IsValid is still true.
        /// </summary>
        public IEnumerable<ArithmeticToken> Tokens { get; }
        
        public bool IsValid { get; }
        public IEnumerable<string> ErrorMesages { get; }
    }
}
