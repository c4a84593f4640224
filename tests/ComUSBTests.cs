/*
 * Drives WriteUSB against the device that echoes each written packet back as one report. The tests
 * check that the echoed frame is decoded into BuffIn, that WriteUSB waits for a reply the reader
 * thread is slow to hand over, and that a device that won't connect gives false. Parallel runs are
 * off, since one test replaces the static usbBuffer.
 */
using System.Collections;
using System.Threading;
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
            // The echoed frame 01 10 04 05 04 must decode to 04 05, with the start and end bytes
            // dropped and the 0x10 escape removed.
            new byte[] { 0x01, 0x10, 0x04, 0x05, 0x04 }.CopyTo(usb.TxPacket, 0);

            Assert.True(usb.WriteUSB());
            Assert.Equal(new byte[] { 0x04, 0x05 }, usb.BuffIn);
        }

        /// <summary> A usbBuffer that is slow to hand out a record, as a reader thread that is held up </summary>
        class SlowBuffer : ArrayList
        {
            public override object this[int index]
            {
                get
                {
                    Thread.Sleep(200);
                    return base[index];
                }
                set { base[index] = value; }
            }
        }

        [Fact]
        public void WriteUSBWaitsUntilTheReplyIsTaken()
        {
            ArrayList buffer = USBInterface.usbBuffer;
            SlowBuffer slow = new SlowBuffer();
            USBInterface.usbBuffer = slow;
            try
            {
                ComUSB usb = new ComUSB { timeout = 1000, TxPacketLen = 3 };
                new byte[] { 0x01, 0x05, 0x04 }.CopyTo(usb.TxPacket, 0);

                Assert.True(usb.WriteUSB());
                Assert.Equal(new byte[] { 0x05 }, usb.BuffIn);
            }
            finally
            {
                // Waits until the reply has been taken out of the slow buffer before putting the
                // old buffer back, so no leftover report reaches later tests.
                SpinWait.SpinUntil(() => slow.Count == 0, 1000);
                USBInterface.usbBuffer = buffer;
            }
        }

        [Fact]
        public void WriteUSBIsFalseWithNoDevice()
        {
            byte[] previous = { 0x07 };
            ComUSB usb = new ComUSB { timeout = 1000, TxPacketLen = 2, BuffIn = previous, Puerto_USB = new USBInterface("vid_1234", "pid_5678") };

            Assert.False(usb.WriteUSB());
            // On failure BuffIn keeps its earlier array.
            Assert.Same(previous, usb.BuffIn);
        }
    }
}
