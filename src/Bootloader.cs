using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using TFHKAUSBHID;

namespace updater
{
    public class bootloader
    {
        /// <summary> Comando de Borrar </summary>
        const byte cmd_ERASE = 0x02;

        /// <summary> Comando de Leer la Version </summary>
        const byte cmd_READ_VERSION = 0x01;

        /// <summary> Comando de Programar  </summary>
        const byte cmd_PROGRAM = 0x03;

        /// <summary> Comando de Leer el CRC  </summary>
        const byte cmd_READ_CRC = 0x04;

        /// <summary> Comando de Saltar a la aplicacion </summary>
        const byte cmd_JUMP2APPI = 0x05;

        /// <summary>
        /// Constructor del Bootloader
        /// </summary>
        public bootloader()
        {}

      
        /// <summary> Tabla de calculo de Crc</summary>
        static ushort[] crc_table = 
        {
            0x0000,0x1021,0x2042,0x3063,0x4084,0x50a5,0x60c6,0x70e7,
            0x8108,0x9129,0xa14a,0xb16b,0xc18c,0xd1ad,0xe1ce,0xf1ef
        };
        

        /// <summary>
        /// CRC-16 over the first len bytes of data, starting from 0, one table lookup per nibble;
        /// the table holds multiples of the polynomial 0x1021. A len of 0 returns 0, and a len
        /// larger than data.Length makes Array.Copy throw.
        /// </summary>
        public static ushort CalculateCrc(byte[] data, int len)
        {

            int nd;
            int i = 0;
            byte[] byChar = new byte[1];
            ushort ucrc = 0;

            while (len-- > 0)
            {
                Array.Copy(data, i, byChar, 0, 1);
                
                // The high nibble of the byte is folded in first and the low nibble second;
                // swapping these two steps gives a different checksum.
                nd = ucrc >> 12 ^ byChar[0] >> 4;
                ucrc = (ushort)(crc_table[nd & 0x0f] ^ ucrc << 4 & 0xffff);

                nd = ucrc >> 12 ^ byChar[0];
                ucrc = (ushort)(crc_table[nd & 0x0f] ^ ucrc << 4 & 0xffff);

                i = i + 1;
            }

            return ucrc;

        }


        /// <summary>
        /// Skips the first and last characters and converts each pair of hex digits between them,
        /// so a 6-character line gives 2 bytes from characters 1 to 4. A pair that is not hex makes
        /// Convert.ToByte throw.
        /// </summary>
        public static byte[] StringToHex(string s)
        {
            int i, j;
            byte[] data = new byte[(s.Length - 2) / 2];

            j = 0;

            for (i = 1; i < s.Length - 1; i = i + 2)
            {

                data[j] = Convert.ToByte(s.Substring(i, 2), 16);

                j = j + 1;

            }

            return data;

        }


    }
}
