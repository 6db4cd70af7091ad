/*
 * Scans the .cs files under src for calls to CALLAZA_m_GetErrMsgBaseBusiness with a literal key
 * and checks that CALLAZA_Lang has text for each form and key pair. When a call passes
 * callaza_i_sBaseFormName, the form is that field's literal in the same file, or else the file's
 * first class name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace CALLAZA.Base.Tests
{
    public class LangTests
    {
        [Fact]
        public void EveryLiteralKeyThatSrcAsksForIsInTheTable()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "CALLAZA.Base.csproj"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

            var call = new Regex(@"CALLAZA_m_GetErrMsgBaseBusiness\(\s*(?:""(\w+)""|(?:this\.)?callaza_i_sBaseFormName)\s*,\s*""(\w+)""\s*\)");
            var field = new Regex(@"callaza_i_sBaseFormName\s*=\s*""(\w+)""");
            var owner = new Regex(@"\bclass\s+(\w+)");
            int calls = 0;
            var missing = new List<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
            {
                string text = File.ReadAllText(file);
                Match declared = field.Match(text);
                string baseFormName = declared.Success ? declared.Groups[1].Value : owner.Match(text).Groups[1].Value;
                foreach (Match m in call.Matches(text))
                {
                    string form = m.Groups[1].Success ? m.Groups[1].Value : baseFormName, key = m.Groups[2].Value;
                    calls++;
                    // A lookup that returns the key itself counts as missing text.
                    if (CALLAZA_Lang.CALLAZA_m_GetErrMsgBaseBusiness(form, key) == key) missing.Add(form + " / " + key);
                }
            }

            // The lower bound stops a regex that matches nothing from passing with an empty
            // missing list.
            Assert.True(calls >= 54, calls + " calls found");
            Assert.Empty(missing);
        }
    }
}
