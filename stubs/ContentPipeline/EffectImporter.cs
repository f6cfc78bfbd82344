// Stand-in for the XNA content pipeline's effect importer and processor, which do not exist on
// this machine (nor does a shader compiler): a .fx file is not compiled; only what it declares
// is kept, so that Effect.Parameters["x"] and Effect.Techniques["y"] resolve as they would:
// its top-level parameters (with array element counts) and its techniques and passes.
using System.Text;
using System.Text.RegularExpressions;

namespace ContentPipeline
{
    static class EffectImporter
    {
        // One declaration a line: "type name;", "type name[count];", with a semantic or an
        // initial value allowed before the semicolon.
        static readonly Regex Parameter = new Regex(@"^[ \t]*(?:uniform[ \t]+)?(\w+)[ \t]+(\w+)[ \t]*(?:\[[ \t]*(\d+)[ \t]*\])?[ \t]*(?:[:=][^;\n]*)?;", RegexOptions.Multiline);
        static readonly Regex Technique = new Regex(@"\btechnique\s+(\w+)\s*\{");
        static readonly Regex Pass = new Regex(@"\bpass\s+(\w+)");

        public static string Import(string source)
        {
            source = Regex.Replace(source, @"//[^\n]*|/\*.*?\*/", string.Empty, RegexOptions.Singleline);
            string topLevel = TopLevel(source);
            StringBuilder text = new StringBuilder("XNB-STANDIN Effect\n");

            foreach (Match match in Parameter.Matches(topLevel))
            {
                string type = match.Groups[1].Value;
                // Samplers, structs and static values are no parameters of the effect.
                if (type.StartsWith("sampler") || type == "struct" || type == "static")
                {
                    continue;
                }
                string count = match.Groups[3].Success ? match.Groups[3].Value : "0";
                text.Append("parameter ").Append(match.Groups[2].Value).Append(' ').Append(count).Append('\n');
            }

            MatchCollection techniques = Technique.Matches(source);
            if (techniques.Count == 0)
            {
                throw new ImportException("the effect declares no technique");
            }
            foreach (Match technique in techniques)
            {
                text.Append("technique ").Append(technique.Groups[1].Value).Append('\n');
                int open = technique.Index + technique.Length - 1;
                string block = source.Substring(open, BlockEnd(source, open) - open);
                foreach (Match pass in Pass.Matches(block))
                {
                    text.Append("pass ").Append(pass.Groups[1].Value).Append('\n');
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// The source with everything inside braces blanked out, so only top-level declarations
        /// are left.
        /// </summary>
        static string TopLevel(string source)
        {
            StringBuilder text = new StringBuilder(source);
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '}') depth--;
                if (depth > 0 && c != '\n') text[i] = ' ';
                if (c == '{') depth++;
            }
            return text.ToString();
        }

        /// <summary>
        /// The index just after the brace that closes the one at open.
        /// </summary>
        static int BlockEnd(string source, int open)
        {
            int depth = 0;
            for (int i = open; i < source.Length; i++)
            {
                if (source[i] == '{') depth++;
                if (source[i] == '}' && --depth == 0) return i + 1;
            }
            throw new ImportException("the technique's braces do not close");
        }
    }
}
