// Stand-in for the TFHKAUSBHID USB HID library, which no package registry serves, and for the
// bootloader device, which is not on these machines. The device is plugged in at vid_04d8,
// pid_003c and is a loopback: it answers each packet written with one input report, report id 0
// followed by the packet's bytes.
using System;
using System.Collections;

namespace TFHKAUSBHID
{
    /// <summary> One USB HID device, opened by its vid and pid </summary>
    public class USBInterface
    {
        /// <summary> Input reports received, oldest first </summary>
        public static ArrayList usbBuffer = new ArrayList();

        string vid, pid;
        byte[] answer;
        event EventHandler usbBufferEvent;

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

        public void enableUsbBufferEvent(EventHandler handler)
        {
            usbBufferEvent += handler;
        }

        /// <summary> Sends the first len bytes of data; the device's answer waits for startRead </summary>
        public bool write(byte[] data, int len)
        {
            answer = new byte[len + 1];
            Array.Copy(data, 0, answer, 1, len);
            return true;
        }

        /// <summary> Queues the answer waiting, if any, in usbBuffer and raises the buffer event </summary>
        public void startRead()
        {
            if (answer == null)
            {
                return;
            }
            lock (usbBuffer.SyncRoot)
            {
                usbBuffer.Add(answer);
            }
            answer = null;
            if (usbBufferEvent != null)
            {
                usbBufferEvent(this, EventArgs.Empty);
            }
        }
    }
}
