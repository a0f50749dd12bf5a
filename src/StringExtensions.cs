/*
 * Extension method that breaks text into pieces of at most MaxCharacters characters, cut at
 * non-word characters, through one regular-expression pass whose named group is collected into a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zalnovel
{
    internal static class StringExtensions
    {
        public static List<string> SplitOn(this string initial, int MaxCharacters)
        {
            var results = new List<string>();

            // Null or empty input skips matching and returns an empty list.
            if (!String.IsNullOrEmpty(initial))
            {
                string lineGroupingName = "Line";
                // With MaxCharacters 8, "hello world" yields "hello", because the greedy group
                // backs off until a non-word character follows, and then "world", which ends at $.
                // Each delimiter is consumed outside the group, so no piece carries it.
                string lineCaptureRegex = String.Format(@"(?<{0}>.{{1,{1}}})(?:\W|$)", lineGroupingName, MaxCharacters);
                MatchCollection lineCaptures =
                    Regex.Matches(initial, lineCaptureRegex,
                            RegexOptions.IgnoreCase
                            | RegexOptions.Multiline
                            | RegexOptions.ExplicitCapture
                            | RegexOptions.Compiled
                            | RegexOptions.CultureInvariant
                        );

                if (lineCaptures != null && lineCaptures.Count > 0)
                {
                    foreach (Match lineMatch in lineCaptures)
                        results.Add(lineMatch.Groups[lineGroupingName].Value);
                }
            }

            return results;
        }
    }
}
