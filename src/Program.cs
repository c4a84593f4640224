using System;
using System.IO;
using updater.Properties;

namespace updater
{
    static class Program
    {
        /// <summary>
        /// Prints the settings, then sends each line of the hex file named by args[0] to the
        /// bootloader as a frame of its bytes and their CRC, and prints the reply.
        /// </summary>
        internal static void Main(string[] args)
        {
            Settings settings = Settings.Default;
            Console.WriteLine(settings.language + " " + settings.port + " " + settings.baudrate + " " + settings.parity);

            ComUSB usb = new ComUSB();
            usb.timeout = 1000;

            foreach (string line in File.ReadAllText(args[0]).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                byte[] data = bootloader.StringToHex(line);
                ushort crc = bootloader.CalculateCrc(data, data.Length);
                byte[] body = new byte[data.Length + 2];
                data.CopyTo(body, 0);
                body[data.Length] = (byte)crc;
                body[data.Length + 1] = (byte)(crc >> 8);

                // 0x01 starts the frame, 0x10 makes the next byte literal and 0x04 ends it.
                int n = 0;
                usb.TxPacket[n++] = 0x01;
                foreach (byte b in body)
                {
                    if (b == 0x04 || b == 0x10)
                    {
                        usb.TxPacket[n++] = 0x10;
                    }
                    usb.TxPacket[n++] = b;
                }
                usb.TxPacket[n++] = 0x04;
                usb.TxPacketLen = n;

                Console.WriteLine(usb.WriteUSB() ? BitConverter.ToString(usb.BuffIn) : "No answer from the bootloader");
            }
        }
    }
}
