/*
 * Orders dotted numeric identifiers segment by segment, left-padding each segment with zeros to
 * nine characters so the padded strings compare like numbers. A missing segment counts as zero.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Shared
{
    public class ActivityIdComparer : IComparer<string>
    {
        private ActivityIdComparer()
        {

        }

        public int Compare(string x, string y)
        {
            // Equal strings, including two nulls, compare equal, and a single null sorts first.
            if (string.Compare(x, y) == 0)
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            var split1 = x.Split('.');
            var split2 = y.Split('.');

            for (int i = 0; i < Math.Max(split1.Length, split2.Length); i++)
            {
                // Example: "1.10" against "1.9" compares "000000010" with "000000009", so "1.10"
                // sorts after. "1.0" and "1" compare equal.
                String X = (split1.Length > i ? split1[i] : "").PadLeft(9, '0');
                String Y = (split2.Length > i ? split2[i] : "").PadLeft(9, '0');
                int comp = X.CompareTo(Y);

                if (comp != 0)
                    return comp;
            }

            return 0;
        }

        public static ActivityIdComparer Instance { get; } = new ActivityIdComparer();
    }
}
