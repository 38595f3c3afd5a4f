/*
 * Holds a profile's flags and display data as settable properties; flag reads fall back to false.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.App.Profile
{
    public sealed class StudioProfileSnapshot : IProfileSnapshot
    {
        public IDictionary<string, bool> Flags { get; set; }
        public string ProfileKey { get; set; }
        public string DisplayName { get; set; }
        public bool IsUserSelectable { get; set; } 
        public bool IsAvailable { get; set; } 

        public bool GetFlag(string key)
        {
            // False when Flags is null or lacks the key: with Flags {"A": true}, GetFlag("A") is
            // true and GetFlag("B") is false.
            return Flags != null && Flags.TryGetValue(key, out var result) ? result : false;
        }

        public bool GetFlag(string key, bool ignoreUserSettings)
        {
            return GetFlag(key);
        }

        public IEnumerable<string> GetValues(string key)
        {
            throw new NotSupportedException();
        }
    }
}
