// Stand-in for Managed DirectX's Microsoft.DirectX.DirectSound, which is Windows-only and drives a
// sound device. It holds only the members the game calls: a buffer reads and checks the RIFF/WAVE
// data it is given, and Play writes a line naming the sound to standard error instead of playing
// it. No audio device is touched.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Normal = 1
    }

    public enum BufferPlayFlags
    {
        Default = 0
    }

    public class Device
    {
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }
    }

    public class SecondaryBuffer
    {
        private readonly int dataLength;

        /// <summary>
        /// Reads a RIFF/WAVE file from the stream's current position and keeps the length of its
        /// data chunk; refuses anything else.
        /// </summary>
        public SecondaryBuffer(Stream source, Device parent)
        {
            BinaryReader reader = new BinaryReader(source);
            if (new string(reader.ReadChars(4)) != "RIFF")
            {
                throw new ArgumentException("Not a RIFF file.", "source");
            }
            reader.ReadInt32();
            if (new string(reader.ReadChars(4)) != "WAVE")
            {
                throw new ArgumentException("Not a WAVE file.", "source");
            }

            bool format = false;
            while (source.Position + 8 <= source.Length)
            {
                string id = new string(reader.ReadChars(4));
                int size = reader.ReadInt32();
                if (id == "fmt ")
                {
                    format = reader.ReadInt16() == 1;
                    size -= 2;
                }
                else if (id == "data" && format)
                {
                    this.dataLength = size;
                    return;
                }
                source.Seek(size + (size & 1), SeekOrigin.Current);
            }
            throw new ArgumentException("No PCM data in the WAVE file.", "source");
        }

        public void SetCurrentPosition(int newPosition)
        {
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            Console.Error.WriteLine("DirectSound: play " + this.dataLength + " bytes");
        }
    }
}
