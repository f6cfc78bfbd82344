/*
 * Saves a Texture2D as a PNG file and loads image files into textures, reporting failures through
 * Windows Forms message boxes. SaveTextureAtSpecified makes sure the folder part of the path
 * exists, creating it if needed. If that fails, it offers to save under a fixed default folder
 * through SaveTextureAtDefault. Both routes end in PureSaveTexture, which picks a free file name
 * using a static counter shared by every save. The string helpers split paths at the last '/' or
 * '\\'.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace HeightMaker
{
    static class RuntimeTextureLoader
    {
        /// <summary>
        /// Suffix tried first when a name is taken. It only ever grows: it moves past each taken
        /// name and is incremented after every save, so numbering carries on across calls for the
        /// rest of the run.
        /// </summary>
        static int file_number_counter = 0;
        static string defaultName = "/output_texture";
        static string defaultDirectoryPath = "C:/AS_effect_results";

        /// <summary>
        /// Holds the write stream from its opening in either branch of PureSaveTexture until the
        /// using block disposes it.
        /// </summary>
        static Stream stream;

        public static void SaveTextureAtSpecified(string savePath,Texture2D textureToSave)
        {
            DialogResult result;
            try
            {
                // A path without any slash counts as having no folder, so both checks fail and the
                // user is offered the default folder.
                if (!CheckForDirectoryExistance(savePath))
                {
                    if (!CreateNonExistingDirectory(savePath))
                    {
                      // Yes saves at the default folder instead of at the original path.
                      result=  MessageBox.Show("Saving texture to path: " + savePath + " failed.\nSave to default directory (" + defaultDirectoryPath + ") ?",
                          "Texture Saving",MessageBoxButtons.YesNo);

                      if (result == DialogResult.Yes)
                      {
                          SaveTextureAtDefault(textureToSave);
                      }
                      // Returns whether or not the default save was chosen, so the write below
                      // never runs for a folder that could not be made.
                      return;
                    }
                }

                // Reached when the folder exists or was created.
                PureSaveTexture(savePath, textureToSave);
            }
            catch(Exception e)
            {
                // Any exception from creating the folder or writing the file lands here and gets
                // the same offer as a failed creation.
                result = MessageBox.Show("Saving texture to path: " + savePath + " failed.\nSave to default directory (" + defaultDirectoryPath + ") ?",
                   "Texture Saving", MessageBoxButtons.YesNo);
                
                if (result == DialogResult.Yes)
                {
                    SaveTextureAtDefault(textureToSave);
                }
            }

        }

        /// <summary>
        /// Writes the texture as PNG. When savePath, or the .png name it would be saved under,
        /// already names a file, a number is inserted before ".png" so earlier files are kept,
        /// e.g. "out.png" with the counter at 3 becomes "out3.png" if that name is free.
        /// </summary>
        static void PureSaveTexture(string savePath,Texture2D textureToSave)
        {
            if (File.Exists(savePath) || File.Exists(CheckAddExtension(savePath)))
            {
                // The number goes before the extension. For example, "out.jpg" is trimmed to "out"
                // and, with the counter at 0, written as "out0.png" if that name is free.
                savePath = TrimExtension(savePath);

                while (File.Exists(savePath + file_number_counter + ".png"))
                {
                    file_number_counter++;
                }

                stream = File.OpenWrite(savePath + file_number_counter + ".png");
            }
            else
            {
                // A free name still has its extension forced to .png, e.g. "tex.jpg" is written as
                // "tex.png".
                savePath = CheckAddExtension(savePath);

                stream = File.OpenWrite(savePath);
            }
            using (stream)
                textureToSave.SaveAsPng(stream, textureToSave.Width, textureToSave.Height);

            file_number_counter++;
        }

        public static void SaveTextureAtDefault(Texture2D textureToSave)
        {
            try
            {
            if (!Directory.Exists(defaultDirectoryPath))
            {
                // If the default folder cannot be created, the method returns without writing
                // anything or showing a message.
                try
                {
                   DirectoryInfo info =  Directory.CreateDirectory(defaultDirectoryPath);
                   if (!info.Exists)
                   {
                       return;
                   }
                }
                catch (Exception e)
                { 
                    return; 
                }
            }
            // PureSaveTexture adds the extension, so the file is output_texture.png in the default
            // folder unless that name is taken, in which case it gets a number.
            PureSaveTexture(defaultDirectoryPath+defaultName,textureToSave);
            MessageBox.Show("Texture saved in default directory:\n"+defaultDirectoryPath, "Texture Saving", MessageBoxButtons.OK);
            }
            catch (Exception e) { MessageBox.Show("Saving texture to default directory (" + defaultDirectoryPath + ") failed.", "Texture Saving", MessageBoxButtons.OK); }
        }

        static bool CheckForDirectoryExistance(string path)
        {
          int directoryNamePos=  FindLastSlashInString(path);

          if (directoryNamePos != -1)
          {
              // Drops the last separator and the file name after it, e.g. "C:/out/tex.png" becomes
              // "C:/out".
              path = path.Remove(directoryNamePos, path.Length - directoryNamePos);

              if (Directory.Exists(path))
              {
                  return true;
              }
              return false;
          }
          return false;
        }

        static bool CreateNonExistingDirectory(string path)
        {
            int directoryNamePos = FindLastSlashInString(path);

            if (directoryNamePos != -1)
            {
                path = path.Remove(directoryNamePos, path.Length - directoryNamePos);

             DirectoryInfo info= Directory.CreateDirectory(path);

             if (info.Exists)
             {
                 return true;
             }
             return false;
            }
            return false;
        }

        /// <summary>
        /// Replaces whatever extension the name has with .png. The test is case-sensitive, so
        /// "a.PNG" is trimmed and becomes "a.png".
        /// </summary>
        static string CheckAddExtension(string path)
        {
            if (!path.EndsWith(".png"))
            {
                path = TrimExtension(path);
                path += ".png";
                return path;
            }
            return path;
        }

        static string TrimExtension(string path)
        {
            if (path.Contains("."))
            {
                int extIndex = path.LastIndexOf(".");
                int pathLength = path.Length;

                // A last dot that comes before the last separator belongs to a folder name, as in
                // "C:/my.dir/tex", so the path is kept whole. With no separator the slash index is
                // -1 and any dot counts as an extension.
                if (extIndex < FindLastSlashInString(path))
                    return path;
                return path.Remove(extIndex, pathLength - extIndex); 
            }
            return path;
        }

        static int FindLastSlashInString(string path)
        {
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i] == '/'||path[i]=='\\')
                {
                    return i;
                }
            }

            return -1;
        }

        public static Texture2D LoadTexture(string path,GraphicsDevice graphicsDevice)
        {
          Texture2D loadedTexture=null;
          try
          {
              using (Stream stream = File.OpenRead(path))
              {
                   loadedTexture = Texture2D.FromStream(graphicsDevice, stream);
              }
          }
          catch (Exception e)
          {
              // Every failure, whether a missing file or an unreadable format, is reported as a
              // file type error and yields null.
              MessageBox.Show("Invalid File Type.\nApplication currently supports: .jpg, .png, .tif.","Loading error",MessageBoxButtons.OK);
              return null;
          }
          return loadedTexture;
        }

        /// <summary>
        /// Only tests for null, the value LoadTexture returns after a failed load.
        /// </summary>
        public static bool isTextureValid(Texture2D texture)
        {
            if (texture == null)
            {
                return false;
            }

            return true;
        }

        
    }
}
