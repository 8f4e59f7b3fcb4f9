// Stand-in for SevenZipSharp's SevenZipExtractor (not to be had here): reads a zip or a .tgz with SharpCompress
// and extracts entries under a folder with their paths in the archive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZip
{
    public class SevenZipExtractor : IDisposable
    {
        private readonly IArchive archive;
        private readonly List<IArchiveEntry> entries;

        public SevenZipExtractor(string archiveFullName)
        {
            // The archive is read through SharpCompress here, not through the native 7-Zip library
            // that SevenZipSharp loads.
            archive = ArchiveFactory.Open(archiveFullName);
            // This stub lists the entries of the inner tar, where SevenZipSharp lists the single
            // tar entry.
            if (archive.Type == ArchiveType.GZip)
            {
                // A .tgz opens as one gzip entry: the tar is inside it.
                MemoryStream tar = new MemoryStream();
                using (Stream gzip = archive.Entries.First().OpenEntryStream())
                {
                    gzip.CopyTo(tar);
                }
                archive.Dispose();
                tar.Position = 0;
                archive = ArchiveFactory.Open(tar);
            }
            entries = archive.Entries.ToList();
            ArchiveFileData = entries.Select((entry, index) => new ArchiveFileInfo { Index = index, FileName = entry.Key, IsDirectory = entry.IsDirectory }).ToList();
        }

        /// <summary>
        /// This is a List here, where SevenZipSharp gives a read-only collection.
        /// </summary>
        public List<ArchiveFileInfo> ArchiveFileData { get; private set; }

        public void ExtractFiles(string directory, params int[] indexes)
        {
            foreach (int index in indexes)
            {
                Extract(entries[index], directory);
            }
        }

        public void ExtractFiles(string directory, params string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                Extract(Find(fileName), directory);
            }
        }

        public void ExtractFile(string fileName, Stream stream)
        {
            using (Stream entryStream = Find(fileName).OpenEntryStream())
            {
                entryStream.CopyTo(stream);
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }

        private IArchiveEntry Find(string fileName)
        {
            return entries.First(entry => entry.Key == fileName);
        }

        private static void Extract(IArchiveEntry entry, string directory)
        {
            string path = Path.Combine(directory, entry.Key);
            if (entry.IsDirectory)
            {
                Directory.CreateDirectory(path);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream input = entry.OpenEntryStream())
            using (FileStream output = File.Create(path))
            {
                input.CopyTo(output);
            }
        }
    }
}
