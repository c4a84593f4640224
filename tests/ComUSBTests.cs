using TFHKAUSBHID;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace updater.Tests
{
    public class ComUSBTests
    {
        [Fact]
        public void WriteUSBDecodesTheFramedReply()
        {
            ComUSB usb = new ComUSB { timeout = 1000, TxPacketLen = 5 };
            new byte[] { 0x01, 0x10, 0x04, 0x05, 0x04 }.CopyTo(usb.TxPacket, 0);

            Assert.True(usb.WriteUSB());
            Assert.Equal(new byte[] { 0x04, 0x05 }, usb.BuffIn);
        }

        [Fact]
        public void WriteUSBIsFalseWithNoDevice()
        {
            byte[] previous = { 0x07 };
            ComUSB usb = new ComUSB { timeout = 1000, TxPacketLen = 2, BuffIn = previous, Puerto_USB = new USBInterface("vid_1234", "pid_5678") };

            Assert.False(usb.WriteUSB());
            Assert.Same(previous, usb.BuffIn);
        }
    }
}
