// Stand-in for the XNA content pipeline's effect importer and processor, which do not exist on
// this machine (nor does a shader compiler): a .fx file is not compiled; only what it declares
// is kept, so that Effect.Parameters["x"] and Effect.Techniques["y"] resolve as they would:
// its top-level uniform parameters (with array element counts) and its techniques and passes.
using System.Collections.Generic;
using System.Text;

namespace ContentPipeline
{
    static class EffectImporter
    {
        // Words before a declared type that say nothing about the type.
        static readonly HashSet<string> Modifiers = new HashSet<string>
        {
            "uniform", "extern", "shared", "const", "volatile", "row_major", "column_major", "precise", "nointerpolation"
        };

        static readonly HashSet<string> SamplerTypes = new HashSet<string>
        {
            "sampler", "sampler1D", "sampler2D", "sampler3D", "samplerCUBE", "sampler_state", "SamplerState", "SamplerComparisonState"
        };

        public static string Import(string source)
        {
            Dictionary<string, string> defines = new Dictionary<string, string>();
            List<string> tokens = Tokenize(source, defines);
            StringBuilder parameters = new StringBuilder();
            StringBuilder techniques = new StringBuilder();
            int techniqueCount = 0;

            int i = 0;
            while (i < tokens.Count)
            {
                string token = tokens[i];
                if (token == ";")
                {
                    i++;
                }
                else if (token == "technique" || token == "technique9" || token == "technique10" || token == "technique11")
                {
                    i = ReadTechnique(tokens, i + 1, techniques, techniqueCount);
                    techniqueCount++;
                }
                else
                {
                    i = ReadDeclaration(tokens, i, defines, parameters);
                }
            }

            if (techniqueCount == 0)
            {
                throw new ImportException("the effect declares no technique");
            }
            return "XNB-STANDIN Effect\n" + parameters + techniques;
        }

        /// <summary>
        /// Reads "Name [&lt;annotations&gt;] { pass Name [&lt;annotations&gt;] { states } ... }" from
        /// just after the technique keyword; returns the index after it.
        /// </summary>
        static int ReadTechnique(List<string> tokens, int i, StringBuilder output, int number)
        {
            string name = i < tokens.Count && IsIdentifier(tokens[i]) ? tokens[i++] : "Technique" + number;
            i = SkipAnnotation(tokens, i);
            Expect(tokens, i, "{");
            output.Append("technique ").Append(name).Append('\n');
            i++;
            int passCount = 0;
            while (true)
            {
                Expect(tokens, i, null);
                if (tokens[i] == "}")
                {
                    return i + 1;
                }
                if (tokens[i] == "pass")
                {
                    i++;
                    string pass = i < tokens.Count && IsIdentifier(tokens[i]) ? tokens[i++] : "Pass" + passCount;
                    i = SkipAnnotation(tokens, i);
                    Expect(tokens, i, "{");
                    i = SkipBlock(tokens, i);
                    output.Append("pass ").Append(pass).Append('\n');
                    passCount++;
                }
                else
                {
                    throw new ImportException("unexpected '" + tokens[i] + "' in technique " + name);
                }
            }
        }

        /// <summary>
        /// Reads one top-level declaration, function or struct; writes a "parameter" line for each
        /// uniform it declares (not static ones, not samplers) and returns the index after it.
        /// </summary>
        static int ReadDeclaration(List<string> tokens, int i, Dictionary<string, string> defines, StringBuilder output)
        {
            // The statement's tokens at its own level, without annotations, blocks and initializers.
            List<string> statement = new List<string>();
            bool function = false;
            bool initializer = false;
            while (true)
            {
                Expect(tokens, i, null);
                string token = tokens[i];
                if (token == ";")
                {
                    i++;
                    break;
                }
                if (token == "{")
                {
                    i = SkipBlock(tokens, i);
                    if (function)
                    {
                        break;
                    }
                    continue;
                }
                if (token == "(")
                {
                    // A parenthesis before any ':' or '=' opens a function's parameter list.
                    if (!initializer && !statement.Contains(":"))
                    {
                        function = true;
                    }
                    i = SkipParentheses(tokens, i);
                    continue;
                }
                if (token == "<" && !initializer)
                {
                    i = SkipAnnotation(tokens, i);
                    continue;
                }
                if (token == "}" || token == ")")
                {
                    throw new ImportException("unexpected '" + token + "'");
                }
                if (token == "=" || (token == "," && initializer))
                {
                    // Initial values are skipped up to the next declarator or the end.
                    initializer = token == "=";
                }
                if (!initializer || token == ",")
                {
                    statement.Add(token);
                }
                i++;
            }

            if (function || statement.Count == 0 || statement[0] == "struct" || statement[0] == "typedef" || statement.Contains("static"))
            {
                return i;
            }

            // Type: the first word that is not a modifier; a sampler declares no parameter.
            int start = 0;
            while (start < statement.Count && Modifiers.Contains(statement[start]))
            {
                start++;
            }
            if (start >= statement.Count || SamplerTypes.Contains(statement[start]))
            {
                return i;
            }

            // Declarators follow the type, separated by commas: name [ [count] ] [: semantic].
            int k = start + 1;
            while (k < statement.Count)
            {
                string name = statement[k];
                if (!IsIdentifier(name))
                {
                    throw new ImportException("cannot read the declaration of '" + statement[start] + "'");
                }
                int elements = 0;
                k++;
                if (k < statement.Count && statement[k] == "[")
                {
                    string count = k + 1 < statement.Count ? statement[k + 1] : "";
                    string defined;
                    if (defines.TryGetValue(count, out defined))
                    {
                        count = defined;
                    }
                    if (!int.TryParse(count, out elements) || elements <= 0 || k + 2 >= statement.Count || statement[k + 2] != "]")
                    {
                        throw new ImportException("cannot read the array size of '" + name + "'");
                    }
                    k += 3;
                    // Further dimensions do not change the outer element count.
                    while (k + 2 < statement.Count && statement[k] == "[")
                    {
                        k += 3;
                    }
                }
                output.Append("parameter ").Append(name).Append(' ').Append(elements).Append('\n');
                while (k < statement.Count && statement[k] != ",")
                {
                    k++;
                }
                k++;
            }
            return i;
        }

        /// <summary>
        /// Skips "&lt; ... &gt;" when tokens[i] opens one; returns the index after it.
        /// </summary>
        static int SkipAnnotation(List<string> tokens, int i)
        {
            if (i >= tokens.Count || tokens[i] != "<")
            {
                return i;
            }
            int depth = 0;
            do
            {
                Expect(tokens, i, null);
                if (tokens[i] == "<") depth++;
                if (tokens[i] == ">") depth--;
                i++;
            } while (depth > 0);
            return i;
        }

        /// <summary>
        /// Skips the balanced "{ ... }" that tokens[i] opens; returns the index after it.
        /// </summary>
        static int SkipBlock(List<string> tokens, int i)
        {
            return SkipBalanced(tokens, i, "{", "}");
        }

        static int SkipParentheses(List<string> tokens, int i)
        {
            return SkipBalanced(tokens, i, "(", ")");
        }

        static int SkipBalanced(List<string> tokens, int i, string open, string close)
        {
            int depth = 0;
            do
            {
                Expect(tokens, i, null);
                if (tokens[i] == open) depth++;
                if (tokens[i] == close) depth--;
                i++;
            } while (depth > 0);
            return i;
        }

        /// <summary>
        /// Fails at the end of the source, or when tokens[i] is not the expected one.
        /// </summary>
        static void Expect(List<string> tokens, int i, string expected)
        {
            if (i >= tokens.Count)
            {
                throw new ImportException("unexpected end of the effect (unbalanced braces?)");
            }
            if (expected != null && tokens[i] != expected)
            {
                throw new ImportException("expected '" + expected + "' but found '" + tokens[i] + "'");
            }
        }

        static bool IsIdentifier(string token)
        {
            return (char.IsLetter(token[0]) || token[0] == '_');
        }

        /// <summary>
        /// Splits the source into words (names and numbers), strings and single symbols, without
        /// comments; preprocessor lines are dropped, keeping "#define NAME value" for array sizes.
        /// </summary>
        static List<string> Tokenize(string source, Dictionary<string, string> defines)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            bool lineStart = true;
            while (i < source.Length)
            {
                char c = source[i];
                if (c == '\n')
                {
                    lineStart = true;
                    i++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '/' && i + 1 < source.Length && source[i + 1] == '/')
                {
                    while (i < source.Length && source[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < source.Length && source[i + 1] == '*')
                {
                    int end = source.IndexOf("*/", i + 2);
                    i = end < 0 ? source.Length : end + 2;
                }
                else if (c == '#' && lineStart)
                {
                    int end = source.IndexOf('\n', i);
                    string line = source.Substring(i + 1, (end < 0 ? source.Length : end) - i - 1);
                    string[] fields = line.Split(new[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length >= 3 && fields[0] == "define")
                    {
                        defines[fields[1]] = fields[2];
                    }
                    i = end < 0 ? source.Length : end;
                }
                else if (c == '"')
                {
                    int end = source.IndexOf('"', i + 1);
                    end = end < 0 ? source.Length : end + 1;
                    tokens.Add(source.Substring(i, end - i));
                    i = end;
                    lineStart = false;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                {
                    int start = i;
                    while (i < source.Length && (char.IsLetterOrDigit(source[i]) || source[i] == '_' || source[i] == '.')) i++;
                    tokens.Add(source.Substring(start, i - start));
                    lineStart = false;
                }
                else
                {
                    tokens.Add(c.ToString());
                    i++;
                    lineStart = false;
                }
            }
            return tokens;
        }
    }
}
