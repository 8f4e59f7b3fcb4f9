/*
 * Builds a test archive from path-to-text pairs in a fresh GUID folder under the system temp path
 * and sets up an OLMFileReader on it. A ".tgz" path becomes a gzip-compressed tar; any other
 * extension, ".olm" and ".zip" included, becomes a zip. The reader's tempPath is a "temp"
 * subfolder and its zipfile is a SevenZipExtractor opened on the archive after it has been
 * written. Dispose closes the extractor and then deletes the whole folder, taking the archive and
 * all extracted files with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using SevenZip;
using SharpCompress.Common;
using SharpCompress.Writers;

namespace ZimbratoOffice365Migration.Tests
{
    // A temporary folder holding an archive made of the given files, and a reader over it joined as the program joins them.
    class TestArchive : IDisposable
    {
        public TestArchive(string extension, Dictionary<string, string> files)
        {
            Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Folder);
            ArchivePath = Path.Combine(Folder, "archive" + extension);
            Write(ArchivePath, files);
            Reader = new OLMFileReader();
            Reader.tempPath = Path.Combine(Folder, "temp");
            Directory.CreateDirectory(Reader.tempPath);
            // The extractor is opened only after Write has returned and its FileStream is closed.
            Reader.zipfile = new SevenZipExtractor(ArchivePath);
        }

        public string Folder { get; set; }
        public string ArchivePath { get; set; }
        public OLMFileReader Reader { get; set; }

        private static void Write(string path, Dictionary<string, string> files)
        {
            using (FileStream stream = File.Create(path))
            {
                if (path.EndsWith(".tgz"))
                {
                    using (IWriter writer = WriterFactory.Open(stream, ArchiveType.Tar, new WriterOptions(CompressionType.GZip)))
                    {
                        foreach (KeyValuePair<string, string> file in files)
                        {
                            // Each key becomes the entry path as given, so keys such as
                            // "Inbox/1.eml" give nested folders like a real export.
                            writer.Write(file.Key, new MemoryStream(Encoding.UTF8.GetBytes(file.Value)));
                        }
                    }
                    return;
                }
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (KeyValuePair<string, string> file in files)
                    {
                        // Disposing the writer closes the entry before the next one is created, as
                        // a ZipArchive in Create mode allows only one open entry at a time.
                        using (StreamWriter writer = new StreamWriter(zip.CreateEntry(file.Key).Open()))
                        {
                            writer.Write(file.Value);
                        }
                    }
                }
            }
        }

        public ArchiveFileInfo Entry(string fileName)
        {
            // First throws when no entry has exactly this name, so a mistyped path fails the test
            // at once.
            return Reader.zipfile.ArchiveFileData.First(entry => entry.FileName == fileName);
        }

        // Extracts every entry into tempPath, as the start does with an .olm.
        public void ExtractAll()
        {
            // Passes every entry index, directory entries included.
            Reader.zipfile.ExtractFiles(Reader.tempPath, Reader.zipfile.ArchiveFileData.Select(entry => entry.Index).ToArray());
        }

        public void Dispose()
        {
            Reader.zipfile.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
