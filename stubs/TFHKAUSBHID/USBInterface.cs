// Stand-in for the TFHKAUSBHID USB HID library, which no package registry serves, and for the
// bootloader device, which is not on these machines. The device is plugged in at vid_04d8,
// pid_003c and is a loopback: it answers each packet written with one input report, report id 0
// followed by the packet's bytes, which arrives on a reader thread of its own as a device's does.
using System;
using System.Collections;
using System.Threading;

namespace TFHKAUSBHID
{
    /// <summary> One USB HID device, opened by its vid and pid </summary>
    public class USBInterface
    {
        /// <summary> Input reports received, oldest first </summary>
        public static ArrayList usbBuffer = new ArrayList();

        string vid, pid;
        byte[] answer;
        EventHandler usbBufferEvent;

        public USBInterface(string vid, string pid)
        {
            this.vid = vid;
            this.pid = pid;
        }

        /// <summary> True when the device is plugged in </summary>
        public bool Connect()
        {
            return vid == "vid_04d8" && pid == "pid_003c";
        }

        /// <summary> Sets the handler that the buffer event calls </summary>
        public void enableUsbBufferEvent(EventHandler handler)
        {
            usbBufferEvent = handler;
        }

        /// <summary> Sends the first len bytes of data; the device's answer waits for startRead </summary>
        public bool write(byte[] data, int len)
        {
            answer = new byte[len + 1];
            Array.Copy(data, 0, answer, 1, len);
            return true;
        }

        /// <summary>
        /// Starts a read: the answer waiting, if any, is queued in usbBuffer and raises the buffer
        /// event on a reader thread
        /// </summary>
        public void startRead()
        {
            byte[] report = answer;
            if (report == null)
            {
                return;
            }
            answer = null;
            new Thread(() =>
            {
                lock (usbBuffer.SyncRoot)
                {
                    usbBuffer.Add(report);
                }
                if (usbBufferEvent != null)
                {
                    usbBufferEvent(this, EventArgs.Empty);
                }
            }).Start();
        }
    }
}
