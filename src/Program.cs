/*
 * Command-line entry point that prints every item of an Outlook for Mac .olm or a Zimbra export as
 * one JSON line. One OLMFileReader gets the open archive and a fresh temp folder, and the file
 * extension then picks the path. For .olm, items are extracted, each .xml is parsed and converted
 * by messagetype. Anything else goes through the reader's Zimbra listing and per-entry conversion.
 * The temp folder is deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Newtonsoft.Json;
using SevenZip;

namespace ZimbratoOffice365Migration
{
    class Program
    {
        public static int Main(string[] args)
        {
            // Returns 1 with the usage text when no path is given or no such file exists, and
            // nothing is created.
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.WriteLine("Usage: ZimbratoOffice365Migration.exe ARCHIVE (an Outlook for Mac .olm, or a Zimbra .tgz or .zip export)");
                return 1;
            }
            OLMFileReader reader = new OLMFileReader();
            // A GUID-named folder gives each run its own extraction space.
            reader.tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(reader.tempPath);
            using (SevenZipExtractor zipfile = new SevenZipExtractor(args[0]))
            {
                reader.zipfile = zipfile;
                List<ArchiveFileInfo> files = zipfile.ArchiveFileData.Where(entry => !entry.IsDirectory).ToList();
                // Only a .olm extension, in any letter case, takes this branch; every other
                // extension is treated as a Zimbra export.
                if (Path.GetExtension(args[0]).ToLower() == ".olm")
                {
                    // All files are extracted before any item is parsed, so files an item refers
                    // to are already on disk.
                    zipfile.ExtractFiles(reader.tempPath, files.Select(entry => entry.Index).ToArray());
                    foreach (ArchiveFileInfo entry in files.Where(entry => Path.GetExtension(entry.FileName).ToLower() == ".xml"))
                    {
                        OLMMessageInfo message = reader.ExtractOLMMessage(entry);
                        // A messagetype outside these five, or null, prints nothing.
                        switch (message.messagetype)
                        {
                            case "email":
                                Print(reader.CreateMapiMessage(message));
                                break;
                            case "contact":
                                message.ContactInfo.ForEach(contact => Print(reader.CreateMapiContact(contact)));
                                break;
                            case "appointment":
                                message.appointmentList.ForEach(appointment => Print(reader.CreateMapiAppointment(appointment)));
                                break;
                            case "task":
                                message.taskList.ForEach(task => Print(reader.CreateMapiTask(task)));
                                break;
                            case "note":
                                message.noteList.ForEach(note => Print(reader.CreateMapiNote(note)));
                                break;
                        }
                    }
                }
                else
                {
                    reader.ExtractZimbraFileList(files);
                    foreach (ArchiveFileInfo entry in files)
                    {
                        string tempName;
                        MapiMessage message = reader.ExtractZimbraMessage(entry, entry.FileName, out tempName);
                        // Messages without a MessageClass are not printed.
                        if (message.MessageClass != null)
                        {
                            Print(message);
                        }
                    }
                }
            }
            reader.RecursiveDelete(new DirectoryInfo(reader.tempPath));
            return 0;
        }

        /// <summary>
        /// Newtonsoft's default settings keep null properties, writing them as null.
        /// </summary>
        private static void Print(object item)
        {
            Console.WriteLine(JsonConvert.SerializeObject(item));
        }
    }
}
