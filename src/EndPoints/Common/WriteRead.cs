/*
 * Saves and loads lists of text lines as files named filePath + fileName + extension, either as
 * AES-encrypted .bin files or as plain .txt files. The path is joined by plain concatenation, so
 * filePath must already end with a directory separator. The binary writer puts a freshly generated
 * IV in front of the ciphertext, and the binary reader takes it back from the first 16 bytes. Both
 * binary methods use the shared key in CommonVariables.key, so the two must stay paired. Both
 * readers return null when the file is absent, which lets callers tell a missing file from an
 * empty one.
 */
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EndPoints.Common
{
    internal static class WriteRead
    {
        internal static void WriteBinFile(string filePath, string fileName, IEnumerable<string> lines)
        {
            using (var aes = new AesManaged())
            {
                aes.Key = CommonVariables.key;
                // A new random IV on each write means identical contents encrypt differently; it
                // is stored unencrypted at the start of the file because decryption needs it.
                aes.GenerateIV();
                aes.Padding = PaddingMode.PKCS7;

                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);

                    using (ICryptoTransform encryptor = aes.CreateEncryptor())
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        foreach (var line in lines)
                        {
                            sw.WriteLine(line);
                        }
                    }

                    // The CryptoStream has been disposed by this point, which flushes the final
                    // padded block into ms; reading ms earlier would miss that block. ToArray
                    // still works after the MemoryStream is closed.
                    if (File.Exists(filePath + fileName + ".bin"))
                    {
                        File.Delete(filePath + fileName + ".bin");
                    }

                    using (FileStream file = File.Create(filePath + fileName + ".bin"))
                    {
                        file.Write(ms.ToArray(), 0, ms.ToArray().Length); // Write to file.
                    }
                }
            }
        }

        internal static List<string> ReadBinFileByLines(string filePath, string fileName)
        {
            if (File.Exists(filePath + fileName + ".bin"))
            {
                List<string> contents = new List<string>();

                using (var aes = new AesManaged())
                {

                    using (FileStream file = new FileStream(filePath + fileName + ".bin", FileMode.Open,
                               FileAccess.Read))
                    {

                        // 16 bytes is the AES block size and therefore the IV length that
                        // WriteBinFile writes at the front.
                        byte[] iv = new byte[16];
                        file.Read(iv, 0, 16);
                        aes.IV = iv;

                        aes.Padding = PaddingMode.PKCS7;
                        aes.Key = CommonVariables.key;

                        using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        using (CryptoStream cs = new CryptoStream(file, decryptor, CryptoStreamMode.Read))
                        using (StreamReader sr = new StreamReader(cs))
                        {
                            string line;
                            // Reading stops at the first empty line or at the end of the stream,
                            // so an empty line and every line after it are not returned.
                            while (!string.IsNullOrEmpty(line = sr.ReadLine()))
                            {
                                contents.Add(line);
                            }
                        }
                    }
                }

                return contents;
            }
            else
            {
                return null;
            }
        }

        internal static void WriteTextFile(string filePath, string fileName, IEnumerable<string> lines)
        {
            if (File.Exists(filePath + fileName + ".txt"))
            {
                File.Delete(filePath + fileName + ".txt");
            }

            using (FileStream file = File.Create(filePath + fileName + ".txt"))
            {
                // The separator is written only between lines, so the file has no trailing
                // newline, and an empty input produces an empty file.
                for (int i = 0; i < lines.Count(); i++)
                {
                    byte[] line = new UTF8Encoding(true).GetBytes(lines.ElementAt(i));
                    file.Write(line, 0, line.Length);
                    if (i != lines.Count() - 1)
                    {
                        byte[] newLine = Encoding.ASCII.GetBytes(System.Environment.NewLine);
                        file.Write(newLine, 0, newLine.Length);
                    }
                }
            }

        }

        internal static List<string> ReadTextFileByLines(string filePath, string fileName)
        {
            if (File.Exists(filePath + fileName + ".txt"))
            {
                List<string> contents = new List<string> { };
                using (StreamReader sr = File.OpenText(filePath + fileName + ".txt"))
                {
                    string s = "";
                    while ((s = sr.ReadLine()) != null)
                    {
                        contents.Add(s);
                    }
                }

                return contents;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the other methods, this one appends no extension, so fileName must include it,
        /// for example "settings.txt". It returns true only when a file existed and was deleted.
        /// </summary>
        internal static bool DeleteFile(string filePath, string fileName)
        {
            if (File.Exists(filePath + fileName))
            {
                File.Delete(filePath + fileName);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
