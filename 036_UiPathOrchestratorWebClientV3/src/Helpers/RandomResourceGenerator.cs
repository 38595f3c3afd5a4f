namespace UiPath.Orchestrator.Web.ClientV3.Helpers
{
    using System;
    using System.Linq;

    /// <summary>
    /// Random names, numbers and credentials for the DTOs' CreateRandom() factories.
    /// </summary>
    public static class RandomResourceGenerator
    {
        private const string Letters = "abcdefghijklmnopqrstuvwxyz";
        private const string Digits = "0123456789";

        public static string RandomString(int length) => Pick(Letters, length);

        public static string RandomAlphabeticNumericString(int length) => Pick(Letters + Digits, length);

        public static int RandomInt() => Random.Shared.Next(1, int.MaxValue);

        public static string RandomEmail() => $"{RandomString(10)}@{RandomString(8)}.com";

        // One upper-case letter, one digit and one symbol besides the lower-case letters.
        public static string RandomPassword() => Pick(Letters.ToUpperInvariant(), 1) + RandomString(8) + Pick(Digits, 2) + "!";

        private static string Pick(string chars, int length) =>
            new string(Enumerable.Range(0, length).Select(_ => chars[Random.Shared.Next(chars.Length)]).ToArray());
    }
}
