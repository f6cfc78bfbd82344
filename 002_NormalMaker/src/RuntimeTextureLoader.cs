/*
 * Saves textures as PNG files and loads textures from disk, reporting failures in Windows Forms
 * message boxes. A save to a chosen path first makes sure its parent folder exists. If that fails,
 * the user may send the save to the fixed default folder instead. Both routes end in
 * PureSaveTexture, which forces a .png extension and adds a number when the name is taken. Loading
 * returns null on any error, which isTextureValid tests for.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace NormalMaker
{
    internal static class RuntimeTextureLoader
    {
        private static Stream stream;

        /// <summary>
        /// Static and never reset, so numbered suffixes keep rising across saves and across
        /// different target names.
        /// </summary>
        private static int file_number_counter = 0;

        /// <summary>
        /// Appended directly to the default folder. The leading slash supplies the separator, and
        /// PureSaveTexture adds the .png extension.
        /// </summary>
        private static string defaultName = "/output_texture";
        private static string defaultDirectoryPath = "C:/AS_effect_results";

        #region Saving Texture methods
        /// <summary>
        /// A path with no slash or backslash fails both folder steps, so it always leads to the
        /// default-folder prompt.
        /// </summary>
        public static void SaveTextureAtSpecified(string savePath, Texture2D textureToSave)
        {
            DialogResult dialogResult;
            bool success;

            try
            {
                success = CheckForDirectoryExistance(savePath);
                if (!success)
                {
                    success = CreateNonExistingDirectory(savePath);
                    if (!success)
                    {
                        dialogResult = MessageBox.Show("Saving texture to path: " + savePath + " failed.\nSave to default directory (" + defaultDirectoryPath + ") ?", "Texture Saving", MessageBoxButtons.YesNo);
                        success = (dialogResult == DialogResult.Yes);
                        // Choosing Yes saves at the default folder instead of at savePath.
                        if (success)
                            SaveTextureAtDefault(textureToSave);
                        return;
                    }
                }

                PureSaveTexture(savePath, textureToSave);
            }
            catch(Exception e)
            {
                // Any exception from folder creation or writing lands here, including one thrown
                // by Directory.CreateDirectory, and the user gets the same default-folder choice.
                dialogResult = MessageBox.Show("Saving texture to path: " + savePath + " failed.\nSave to default directory (" + defaultDirectoryPath + ") ?", "Texture Saving", MessageBoxButtons.YesNo);
                success = (dialogResult == DialogResult.Yes);
                if (success)
                    SaveTextureAtDefault(textureToSave);
                else
                    return;
            }
        }

        /// <summary>
        /// The parent folder must already exist, because File.OpenWrite does not create folders;
        /// both callers check or create it first.
        /// </summary>
        private static void PureSaveTexture(string savePath, Texture2D textureToSave)
        {
            //Check if given name, or the .png name it would be saved under, already exists
            if (File.Exists(savePath) || File.Exists(CheckAddExtension(savePath)))
            {
                //Remove extension to add a number before the extension
                savePath = TrimExtension(savePath);

                // Example with the counter at 0: if C:/out/tex.png exists, savePath is now
                // C:/out/tex. Then tex0.png, tex1.png and so on are tried until a free name is
                // found.
                while (File.Exists(savePath + file_number_counter + ".png"))
                {
                    file_number_counter++;
                }
                stream = File.OpenWrite(savePath + file_number_counter + ".png");
            }
            else
            {
                savePath = CheckAddExtension(savePath);
                stream = File.OpenWrite(savePath); 
            }

            using (stream)
                textureToSave.SaveAsPng(stream, textureToSave.Width, textureToSave.Height);
            // The counter goes up after every save, numbered or not, so the next collision search
            // starts past this value.
            file_number_counter++;
        }

        /// <summary>
        /// Saves under the default folder, creating it first; creation failure returns silently and
        /// a failed write is reported.
        /// </summary>
        public static void SaveTextureAtDefault(Texture2D textureToSave)
        {
            try
            {
                bool directoryExists = Directory.Exists(defaultDirectoryPath);
                if (!directoryExists)
                {
                    try
                    {
                        DirectoryInfo createdDirectory = Directory.CreateDirectory(defaultDirectoryPath);
                        directoryExists = createdDirectory.Exists;
                        if (!directoryExists)
                        {
                            return;
                        }
                    }
                    catch(Exception e)
                    {
                        return;
                    }
                }

                // For example, this saves as C:/AS_effect_results/output_texture.png, or as
                // output_textureN.png once that name exists.
                PureSaveTexture(defaultDirectoryPath + defaultName, textureToSave);

                MessageBox.Show("Texture saved in default directory:\n" + defaultDirectoryPath, "Texture Saving", MessageBoxButtons.OK);
            }
            catch (Exception e)
            {
                MessageBox.Show("Saving texture to default directory (" + defaultDirectoryPath + ") failed.", "Texture Saving", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Tests the folder part of path, meaning everything before the last slash or backslash. A
        /// path with neither separator counts as missing.
        /// </summary>
        private static bool CheckForDirectoryExistance(string path)
        {
            int indexOfLastSlash = FindLastSlashInString(path);

            if (indexOfLastSlash != -1)
            {
                path = path.Remove(indexOfLastSlash, path.Length - indexOfLastSlash);
                if (Directory.Exists(path))
                    return true;
                else return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Creates the folder part of path, including any missing parents, and returns false when
        /// path has no separator.
        /// </summary>
        private static bool CreateNonExistingDirectory(string path)
        {
            int indexOfLastSlash = FindLastSlashInString(path);
            DirectoryInfo createdDirectory;

            if (indexOfLastSlash != -1)
            {
                path = path.Remove(indexOfLastSlash, path.Length - indexOfLastSlash);
                createdDirectory = Directory.CreateDirectory(path);
                if (createdDirectory.Exists)
                    return true;
                else return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Forces a .png ending: tex.jpg becomes tex.png and tex becomes tex.png. The match is
        /// case-sensitive, so tex.PNG is also rewritten to tex.png.
        /// </summary>
        private static string CheckAddExtension(string path)
        {
            if (!path.EndsWith(".png"))
            {
                path = TrimExtension(path);
                path += ".png";
                return path;
            }
            else return path;
        }

        private static string TrimExtension(string path)
        {
            if (path.Contains(".")) //Removing extension if any is given
            {
                int lastDotIndex = path.LastIndexOf(".");
                int pathLength = path.Length;
                // A dot before the last separator belongs to a folder name, as in C:/my.dir/tex,
                // so nothing is removed.
                if (lastDotIndex < FindLastSlashInString(path))
                    return path;
                return path.Remove(lastDotIndex, pathLength - lastDotIndex);
            }
            else return path;
        }

        private static int FindLastSlashInString(string path)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i] == '/' || path[i] == '\\')
                    return i;
            }
            return -1;
        }
        #endregion

        #region Loading Texture methods
        /// <summary>
        /// Any failure, whether a missing file or unreadable data, is shown as a file-type error
        /// and yields null.
        /// </summary>
        public static Texture2D LoadTexture(string path, GraphicsDevice graphicsDevice)
        {
            Texture2D texture = null;
            try
            {
                using (Stream fileStream = File.OpenRead(path))
                {
                    texture = Texture2D.FromStream(graphicsDevice, fileStream);
                }
            }
            catch(Exception e)
            {
                MessageBox.Show("Invalid File Type.\nApplication currently supports: .jpg, .png, .tif.", "Loading error", MessageBoxButtons.OK);
                return null;
            }
            return texture;
        }

        /// <summary>
        /// Only a null check; it does not look at the texture's contents or size.
        /// </summary>
        public static bool isTextureValid(Texture2D texture)
        {
            if (texture == null)
                return false;
            else return true;
        }
        #endregion
    }
}
