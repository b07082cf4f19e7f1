using System;
using System.IO.Ports;
using System.Timers;
using System.Media;

namespace NaviViewer
{
    class UBX
    {
        public void Reset()
        {
            nbyte = 0;
            // 8 is the minimum frame size, so a match cannot occur before the real length is known
            // at byte 6.
            this.nPacket = 8;
        }

        // Parse method to process a byte of incoming data
        // Returns a byte array if a complete packet is parsed, otherwise returns null
        public byte[] Parse(byte data)
        {
            byte[] PacketData;

            // Check for the start of a packet (sync characters 1 and 2)
            if (this.nbyte == 0)
            {
                if (data == 0xB5)
                {
                    buffer[nbyte++] = data; // Received sync char, store it
                }
            }
            else if (this.nbyte == 1)
            {
                // If sync char is not 0x62, reset parsing
                if (data != 0x62)
                {
                    Reset();
                }
                else
                {
                    buffer[nbyte++] = data; // Received sync char, store it
                }
            }
            else if (this.nbyte == 5)
            {
                // We are in the normal state, continue receiving data
                buffer[nbyte++] = data; // Received rest of data, store it

                // The payload length is little-endian in bytes 4 and 5. Adding 8 covers 2 sync
                // bytes, class, id, 2 length bytes and 2 checksum bytes. For example, length 13
                // gives a 21-byte packet.
                this.nPacket = buffer[4] + buffer[5] * 256 + 8;
                // The buffer holds 1024 bytes, so a longer frame is dropped before it could
                // overflow.
                if (this.nPacket > buffer.Length)
                {
                    Reset();
                }
            }
            else
            {
                // We are in the normal state, continue receiving data
                buffer[nbyte++] = data; // Received rest of data, store it
            }
            
            // A frame that reaches full length is always either returned or dropped, so parsing
            // restarts at the sync bytes.
            if ((nbyte == this.nPacket) && (checksum()))
            {
                // The packet has reached its full length and the checksum is valid
                PacketData = new byte[this.nPacket];
                Array.Copy(buffer, PacketData, this.nPacket);
                Reset(); // Reset the parser for the next packet
                return PacketData; // Return the complete packet
            }
            else
            {
                // Drop a complete packet whose checksum is invalid
                if (nbyte == this.nPacket)
                {
                    Reset();
                }
                // Return null if the complete packet has not been received or the checksum is invalid
                return null;
            }
        }

        // Define a buffer array for storing incoming data
        byte[] buffer = new byte[1024];

        // Define a variable for tracking the number of parsed bytes
        int nbyte;

        // Define a variable for tracking the length of the current packet
        int nPacket = 8;

        // Define a method for verifying the checksum of the parsed packet
        bool checksum()
        {
            byte cka = 0;
            byte ckb = 0;
            // 8-bit Fletcher sum over class, id, length and payload. Byte arithmetic wraps modulo
            // 256.
            for (int i = 2; i < nPacket - 2; i++)
            {
                cka += buffer[i];
                ckb += cka;
            }
            if (cka == buffer[nPacket - 2] && ckb == buffer[nPacket - 1])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// len must be the full frame length. The checksum is written into the last two of those
        /// bytes.
        /// </summary>
        public static void SetChecksum(byte[] buff, int len)
        {
            byte cka = 0;
            byte ckb = 0;
            for (int i = 2; i < len - 2; i++)
            {
                cka += buff[i];
                ckb += cka;
            }
            buff[len - 2] = cka;
            buff[len - 1] = ckb;
        }

        //判断2个数组前几个值是否相等
        public static bool StartsWith(Byte[] data0, Byte[] data1)
        {
            try
            {
                bool result = true;
                // Returns true when data0 is at least as long as data1 and starts with it, so a
                // whole reply frame matches its pattern too. Any exception, such as a null
                // argument, gives false.
                if (data0.Length >= data1.Length)
                {
                    for (int i = 0; i < data1.Length; i++)
                    {
                        if (data0[i] != data1[i])
                        {
                            result = false;
                            break;
                        }
                    }
                    return result;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
