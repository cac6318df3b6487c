using System;
using System.IO;
using System.Linq;
using HexFilePersister;
using HexFilePersister.Model;
using Xunit;

namespace Tests.HexFilePersister
{
    public class HexFileWriterTests
    {
        private static readonly byte[] Check = { 0xAA, 0x55 };

        private static byte[] Bytes(byte[] b, int at, int count)
        {
            return b.Skip(at).Take(count).ToArray();
        }

        private static byte[] Save(HexFileWriter writer, DeviceModel model)
        {
            string path = Path.GetTempFileName();
            try
            {
                writer.Save(path, model);
                return File.ReadAllBytes(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Follows the offset stored at slot: the block it points at must start right after a
        /// check word (the end of the block before it) and begin with head.
        /// </summary>
        private static int Follow(byte[] b, int slot, params byte[] head)
        {
            int at = BitConverter.ToInt32(b, slot);
            Assert.Equal(Check, Bytes(b, at - 2, 2));
            Assert.Equal(head, Bytes(b, at, head.Length));
            return at;
        }

        [Fact]
        public void SaveWritesHeaderAndPointsEveryOffsetAtItsBlock()
        {
            var model = new DeviceModel { DeviceType = "SV1", Version = "1.2.3.4", Language = Language.English };
            var group = new FunctionCodeGroup("0A") { Name = "Basic" };
            group.AddFunctionCode(new FunctionCode("0A-12") { Name = "Speed" });
            model.AddFunctionCodeGroup(group);
            model.Shaft.AddShaftItem(new ShaftItem(3) { Name = "X", OffsetAddress = 0x40 });

            byte[] b = Save(new HexFileWriter(), model);

            // Header: marker, 40-byte device type (one-byte characters widened to 00 xx),
            // language, then the 32-byte device tag, so the section slots start at 74.
            Assert.Equal(5, b[0]);
            Assert.Equal(new byte[] { 0, 0x53, 0, 0x56, 0, 0x31, 0 }, Bytes(b, 1, 7));
            Assert.Equal(1, b[41]);
            Assert.Equal(1, b[78]);
            Assert.Equal(new ushort[] { 1, 2, 3, 4, 1, 2, 434, 0 },
                Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt16(b, 129 + 2 * i)));
            Assert.Equal(1, BitConverter.ToInt16(b, 155));
            Assert.Equal(Check.Concat(Check), Bytes(b, 200, 4));

            // Section offsets; no fault info, so its offset stays 0.
            Assert.Equal(0, BitConverter.ToInt32(b, 79));
            Follow(b, 85, 0x20, 0);
            Follow(b, 91, 0x30, 0);
            foreach (int slot in new[] { 97, 105, 111, 117, 123, 157 })
            {
                Follow(b, slot, 0xAA, 0x55, 0xAA, 0x55);
            }

            // Item offsets: shaft index -> shaft data, group index -> group data and code index,
            // code index -> code data (address of 0A-12 is 0x0A0C).
            int shaftIndex = Follow(b, 151, 3, 0);
            Assert.Equal(0x40, BitConverter.ToInt16(b, shaftIndex + 6));
            Follow(b, shaftIndex + 2, 3, 0, 2, 0, 0, (byte)'X');
            int groupIndex = Follow(b, 74, (byte)'0', (byte)'A');
            Follow(b, groupIndex + 2, (byte)'0', (byte)'A', 10, 0, 0, (byte)'B');
            int codeIndex = Follow(b, groupIndex + 6, "0A-12".Select(c => (byte)c).ToArray());
            Follow(b, codeIndex + 5, "0A-12".Select(c => (byte)c).Concat(new byte[] { 0x0C, 0x0A }).ToArray());
            Assert.Equal(Check.Concat(Check), Bytes(b, b.Length - 4, 4));
        }

        [Fact]
        public void SaveAgainWithTheSameWriterWritesWhatAFreshWriterWrites()
        {
            var first = new DeviceModel { DeviceType = "SV1", Version = "1.0.0.0" };
            foreach (string id in new[] { "0A", "0B", "0C" })
            {
                var group = new FunctionCodeGroup(id) { Name = "Group " + id };
                group.AddFunctionCode(new FunctionCode(id + "-01") { Name = "Code" });
                first.AddFunctionCodeGroup(group);
            }
            var second = new DeviceModel { DeviceType = "SV2", Version = "2.0.0.0" };
            second.AddFunctionCodeGroup(new FunctionCodeGroup("0D") { Name = "Other" });

            var writer = new HexFileWriter();
            Save(writer, first);

            Assert.Equal(Save(new HexFileWriter(), second), Save(writer, second));
        }
    }
}
