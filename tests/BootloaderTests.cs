/*
 * Checks the bootloader helpers on fixed inputs: the CRC must cover only its first len bytes, and
 * the parser must drop a record's first and last characters.
 */
using System;
using System.Text;
using Xunit;

namespace updater.Tests
{
    public class BootloaderTests
    {
        [Fact]
        public void CalculateCrcTakesTheFirstLenBytes()
        {
            Assert.Equal(0x31C3, bootloader.CalculateCrc(Encoding.ASCII.GetBytes("123456789"), 9));
            Assert.Equal(0x31C3, bootloader.CalculateCrc(Encoding.ASCII.GetBytes("123456789AB"), 9));
            // A len past the array's end must throw an ArgumentException or a subclass of it.
            Assert.ThrowsAny<ArgumentException>(() => bootloader.CalculateCrc(new byte[2], 3));
        }

        [Fact]
        public void StringToHexSkipsTheFirstAndLastCharacters()
        {
            Assert.Equal(new byte[] { 0x04, 0, 0, 0, 1, 2, 3, 4, 0xF2 }, bootloader.StringToHex(":0400000001020304F2\r"));
            Assert.Throws<FormatException>(() => bootloader.StringToHex(":0G\r"));
        }
    }
}
