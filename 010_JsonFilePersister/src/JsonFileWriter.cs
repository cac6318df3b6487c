/*
 * Saves a Device or an array of SoftwareVersion as JSON, replacing any existing file at the path.
 * Both overloads serialize, then delete, then write. On any exception they print the message to
 * the console and return without telling the caller.
 */
using System;
using System.IO;
using JsonFilePersister.Model;
using JsonFilePersister.Utility;


namespace JsonFilePersister
{
    public static class JsonFileWriter
    {
        public static void Write(string filePath, Device device)
        {
            try
            {
                // Serializing before the delete means a serialization exception leaves the old
                // file in place.
                string content = Helper.SerializeToJsonString(device);
                if (File.Exists(filePath))
                    File.Delete(filePath);

                // Append mode writes onto a new empty file, since the old one was just deleted.
                using (StreamWriter sw = new StreamWriter(filePath, true))
                {
                    sw.Write(content);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public static void Write(string filePath, SoftwareVersion[] softwareVersions)
        {
            try
            {
                string content = Helper.SerializeToJsonString(softwareVersions);
                if (File.Exists(filePath))
                    File.Delete(filePath);

                using (StreamWriter sw = new StreamWriter(filePath, true))
                {
                    sw.Write(content);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
