/*
 * Checks that a device written to a temporary file by JsonFileWriter reads back from
 * JsonFileReader as the same concrete subtype with the same field values. It also checks that Read
 * returns null when the device has no Type or when the file does not exist.
 */
using System.IO;
using JsonFilePersister;
using JsonFilePersister.Model;
using Xunit;

namespace Tests.JsonFilePersister
{
    public class JsonFilePersisterTests
    {
        private static Device WriteAndRead(Device device)
        {
            // GetTempFileName creates an empty file. The finally block deletes it even when Write
            // or Read throws.
            string path = Path.GetTempFileName();
            try
            {
                JsonFileWriter.Write(path, device);
                return JsonFileReader.Read(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GenericDeviceReadsBackWhatWasWritten()
        {
            var variable = new Variable { Id = "P0-01", Name = "Speed", Address = 0x0001, MaximumValue = "6000", Precision = 1 };
            var group = new VariableGroup { Id = "P0", Name = "Basic", Variables = new[] { variable } };
            var written = new GenericDevice { Type = "Generic", Model = "SV1", Module = new Module { Type = "Main", VariableGroups = new[] { group } } };

            // IsType requires the exact runtime type, so a reader that returned a different Device
            // subtype for this Type would fail here.
            var read = Assert.IsType<GenericDevice>(WriteAndRead(written));

            Assert.Equal("SV1", read.Model);
            var readGroup = Assert.Single(read.Module.VariableGroups);
            Assert.Equal("Basic", readGroup.Name);
            var readVariable = Assert.Single(readGroup.Variables);
            Assert.Equal(new object[] { "P0-01", "Speed", 1, "6000", 1 },
                new object[] { readVariable.Id, readVariable.Name, readVariable.Address, readVariable.MaximumValue, readVariable.Precision });
        }

        [Fact]
        public void WithShaftDeviceReadsBackWhatWasWritten()
        {
            var shaft = new Shaft { Index = 2, Name = "Axis B", OffsetAddress = 0x100, Type = "Axis" };
            var written = new WithShaftDevice { Type = "Shaft", Version = "1.0", Shafts = new[] { shaft } };

            var read = Assert.IsType<WithShaftDevice>(WriteAndRead(written));

            Assert.Equal("1.0", read.Version);
            var readShaft = Assert.Single(read.Shafts);
            Assert.Equal(new object[] { 2, "Axis B", 0x100, "Axis" },
                new object[] { readShaft.Index, readShaft.Name, readShaft.OffsetAddress, readShaft.Type });
        }

        [Fact]
        public void ReadGivesNullForNoTypeAndForMissingFile()
        {
            // The device is written with no Type, and Read returns null instead of a device.
            Assert.Null(WriteAndRead(new GenericDevice { Model = "SV1", Module = new Module() }));
            // A random name in the temp folder is never created, so this checks that a missing
            // file gives null rather than an exception.
            Assert.Null(JsonFileReader.Read(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
        }
    }
}
