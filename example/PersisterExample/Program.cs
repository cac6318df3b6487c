using System;
using System.IO;
using HexFilePersister;
using HexFilePersister.Model;
using JsonFilePersister;
using Newtonsoft.Json;

namespace PersisterExample
{
    /// <summary>
    /// json &lt;device.json&gt; &lt;out.json&gt;: reads the device through JsonFileReader, writes it
    /// through JsonFileWriter and prints what JsonFileReader reads back.
    /// hex &lt;model.json&gt; &lt;out.hex&gt;: reads a DeviceModel with Newtonsoft and saves it
    /// through HexFileWriter.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "json" && args[0] != "hex"))
            {
                Console.WriteLine("usage: PersisterExample json <device.json> <out.json>");
                Console.WriteLine("       PersisterExample hex <model.json> <out.hex>");
                return 2;
            }

            if (args[0] == "json")
            {
                var device = JsonFileReader.Read(args[1]);
                if (null == device)
                {
                    Console.WriteLine("no device with type Generic or Shaft in " + args[1]);
                    return 1;
                }
                JsonFileWriter.Write(args[2], device);
                var readBack = JsonFileReader.Read(args[2]);
                Console.WriteLine("read back from " + args[2] + ": " + (readBack == null ? "null" : readBack.GetType().Name));
                Console.WriteLine(JsonConvert.SerializeObject(readBack, Formatting.Indented,
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                return null == readBack ? 1 : 0;
            }

            // The item lists (shafts, faults, ...) hold abstract items, so the file names each
            // item's class with "$type".
            var model = JsonConvert.DeserializeObject<DeviceModel>(File.ReadAllText(args[1]),
                new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            new HexFileWriter().Save(args[2], model);
            Console.WriteLine("saved " + model.DeviceType + " " + model.Version + " to " + args[2] + ": "
                + new FileInfo(args[2]).Length + " bytes");
            return 0;
        }
    }
}
