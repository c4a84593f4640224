/*
 * Sends TxPacket to a USB HID device and collects the device's reply into BuffIn. WriteUSB
 * connects, registers UsbEvent and writes on a worker thread. It then starts a read and waits for
 * UsbEvent to deliver the first queued record. Two auto-reset handles link the threads to the
 * caller: eventWait2 marks the end of the write, and eventWait marks a record handed over. Callers
 * set TxPacket, TxPacketLen and timeout (milliseconds) before calling. resp keeps the write's own
 * result.
 */
using TFHKAUSBHID;
using System;
using System.Windows.Forms;
using System.Threading;

namespace updater
{
    /// <summary> Clase para el envio y recepcion de paquetes por USB </summary>
  
    class ComUSB
    {
        public USBInterface Puerto_USB = new USBInterface("vid_04d8", "pid_003c");
        private EventWaitHandle eventWait;

        private Thread write;
        public EventWaitHandle eventWait2;
        public volatile Byte[] Buff = new Byte[1000];
        public Byte[] currentRecord;
        public Byte[] BuffIn;
        uint BuffInlen;
        public volatile int timeout;
        public volatile byte[] TxPacket = new byte[5000];
        public volatile int TxPacketLen;
        public bool resp;

        /// <summary>
        /// Takes the oldest record from the shared buffer and removes it under the buffer's lock.
        /// eventWait is signalled even when the buffer was empty, so WriteUSB can wake with
        /// currentRecord still null and then leave BuffIn unchanged.
        /// </summary>
        private void UsbEvent(System.Object sender, EventArgs e)
        {
            if (USBInterface.usbBuffer.Count > 0)
            {
                currentRecord = (byte[])USBInterface.usbBuffer[0];
                lock (USBInterface.usbBuffer.SyncRoot)
                {
                    USBInterface.usbBuffer.RemoveAt(0);
                }
                

            }
                  
            eventWait.Set();
        }





        private void AuxWriteUSB()
        {
            resp = Puerto_USB.write(this.TxPacket, this.TxPacketLen);

            eventWait2.Set();

        }

        public bool WriteUSB()
        {

            uint i = 0, j = 0;
            byte[] Bufftmp = new byte[1000]; 
            bool retorno = true;
            
            // Both handles are recreated on each call, so a signal left from an earlier call
            // cannot release this one.
            eventWait2 = new EventWaitHandle(false,
                                          EventResetMode.AutoReset);
            eventWait = new EventWaitHandle(false,
                                          EventResetMode.AutoReset);
            if (Puerto_USB.Connect())
            {
                Puerto_USB.enableUsbBufferEvent(UsbEvent);
                write = new Thread(AuxWriteUSB);
                write.Start();

               // A write that does not finish within timeout is aborted and the call fails without
               // reading.
               if (!eventWait2.WaitOne(timeout))
               {
                    write.Abort();
                   
                   retorno = false;

                }
                else
                {

                    Puerto_USB.startRead();
                    if (!eventWait.WaitOne(timeout))
                    {
                        retorno = false;
                        currentRecord = null;
                    }
                    else
                    {
                        // Unframes the reply from index 2: 0x04 ends it, and 0x10 makes the next
                        // byte literal. Example: bytes 2 to 6 = 41 10 04 42 04 give BuffIn = {41,
                        // 04, 42}.
                        if (currentRecord != null)
                        {
                            byte locDat = 0;

                            i = 2;
                            j = 0;
                            while (true)
                            {
                                locDat = currentRecord[i++];
                                if (locDat == 0x04)
                                {
                                    break;
                                }

                                if (locDat == 0x10)
                                {
                                    locDat = currentRecord[i++];
                                }

                                Bufftmp[j++] = locDat;
                            }
                            BuffInlen = j;
                            BuffIn = new byte[j];

                            Array.Copy(Bufftmp, BuffIn, j);                            
                            currentRecord = null;
                        }
                    
                    }

                    Puerto_USB.startRead();


                }
            }
            else
            {
                retorno = false;
                currentRecord = null;
            }


            return retorno;
        }
    }
}
