// Stand-in for the XNA content pipeline's model importer and processor, which do not exist on
// this machine: reads a Wavefront .obj into vertex positions and triangles with 16-bit indices,
// written as the stand-in's text .xnb ("v x y z" lines, then "t a b c" lines, 0-based).
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ContentPipeline
{
    static class ObjImporter
    {
        public static string Import(string[] lines)
        {
            List<float[]> vertices = new List<float[]>();
            // Positive indices may name vertices defined later, so they are checked at the end.
            List<int> triangles = new List<int>();
            List<int> triangleLines = new List<int>();

            for (int l = 0; l < lines.Length; l++)
            {
                int lineNumber = l + 1;
                string[] fields = lines[l].Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }

                if (fields[0] == "v")
                {
                    if (fields.Length < 4)
                    {
                        throw new ImportException("a vertex needs three coordinates", lineNumber);
                    }
                    float[] position = new float[3];
                    for (int i = 0; i < 3; i++)
                    {
                        if (!float.TryParse(fields[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out position[i]))
                        {
                            throw new ImportException("bad coordinate '" + fields[i + 1] + "'", lineNumber);
                        }
                    }
                    vertices.Add(position);
                }
                else if (fields[0] == "f")
                {
                    if (fields.Length < 4)
                    {
                        throw new ImportException("a face needs at least three vertices", lineNumber);
                    }
                    int[] face = new int[fields.Length - 1];
                    for (int i = 0; i < face.Length; i++)
                    {
                        // "1", "1/2", "1/2/3" and "1//3" all start with the position index.
                        string entry = fields[i + 1].Split('/')[0];
                        int index;
                        if (!int.TryParse(entry, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out index) || index == 0)
                        {
                            throw new ImportException("bad vertex index '" + fields[i + 1] + "'", lineNumber);
                        }
                        // Negative indices count back from the last vertex read so far.
                        face[i] = index > 0 ? index - 1 : vertices.Count + index;
                        if (face[i] < 0)
                        {
                            throw new ImportException("vertex index " + index + " is out of range", lineNumber);
                        }
                    }
                    // A polygon becomes a fan of triangles around its first vertex.
                    for (int i = 1; i + 1 < face.Length; i++)
                    {
                        triangles.Add(face[0]);
                        triangles.Add(face[i]);
                        triangles.Add(face[i + 1]);
                        triangleLines.Add(lineNumber);
                    }
                }
            }

            if (triangles.Count == 0)
            {
                throw new ImportException("the model has no faces");
            }
            if (vertices.Count > 65535)
            {
                throw new ImportException("the model has " + vertices.Count + " vertices, more than 65535 (16-bit indices)");
            }
            for (int i = 0; i < triangles.Count; i++)
            {
                if (triangles[i] >= vertices.Count)
                {
                    throw new ImportException("vertex index " + (triangles[i] + 1) + " is out of range", triangleLines[i / 3]);
                }
            }

            StringBuilder text = new StringBuilder("XNB-STANDIN Model\n");
            foreach (float[] v in vertices)
            {
                text.Append("v ").Append(Number(v[0])).Append(' ').Append(Number(v[1])).Append(' ').Append(Number(v[2])).Append('\n');
            }
            for (int i = 0; i < triangles.Count; i += 3)
            {
                text.Append("t ").Append(triangles[i]).Append(' ').Append(triangles[i + 1]).Append(' ').Append(triangles[i + 2]).Append('\n');
            }
            return text.ToString();
        }

        static string Number(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
