/*
 * Reverses the byte order of 16-, 32- and 64-bit integers and of single and double floats, with
 * one overload per type. The integer versions mask and shift each byte into its mirrored position,
 * while the float versions go through BitConverter byte arrays.
 */
using System;
using System.Text;

namespace WinUsbInterface
{
    // Helper function for byte swapping
    static class ByteSwap
    {
        // Swap short
        public static ushort swap(ushort input)
        {
            // Example: 0x1234 becomes 0x3412.
            ushort ret = (ushort)(((input & (ushort)0xff00) >> 8) | ((input & (ushort)0x00ff) << 8));

            return ret;
        }

        // Swap integer
        public static int swap(int input)
        {
            // Casting to uint makes the right shift fill with zeros instead of copying the sign
            // bit, so 0x80000000 swaps to 0x00000080.
            return (int)swap((uint)input);
        }

        // Swap unsigned integer
        public static uint swap(uint input)
        {
            // Example: 0x11223344 becomes 0x44332211.
            return ((input & 0xff000000) >> 24) | ((input & 0x00ff0000) >> 8) |
                ((input & 0x0000ff00) << 8) | ((input & 0x000000ff) << 24);
        }

        // Swap unsigned long long
        public static ulong swap(ulong input)
        {
            return
                ((input & 0xff00000000000000) >> 56) | ((input & 0x00ff000000000000) >> 40) |
                ((input & 0x0000ff0000000000) >> 24) | ((input & 0x000000ff00000000) >> 8) |
                ((input & 0x00000000ff000000) << 8) | ((input & 0x0000000000ff0000) << 24) |
                ((input & 0x000000000000ff00) << 40) | ((input & 0x00000000000000ff) << 56);
        }

        // Swap float
        public static float swap(float input)
        {
            // GetBytes uses the machine's native order, so reversing all four bytes flips
            // whichever order that is.
            byte[] temp = BitConverter.GetBytes(input);
            byte[] swapped = new byte[4];

            swapped[0] = temp[3];
            swapped[1] = temp[2];
            swapped[2] = temp[1];
            swapped[3] = temp[0];

            return BitConverter.ToSingle(swapped, 0);
        }

        // Swap double
        public static double swap(double input)
        {
            byte[] temp = BitConverter.GetBytes(input);
            byte[] swapped = new byte[8];

            swapped[0] = temp[7];
            swapped[1] = temp[6];
            swapped[2] = temp[5];
            swapped[3] = temp[4];
            swapped[4] = temp[3];
            swapped[5] = temp[2];
            swapped[6] = temp[1];
            swapped[7] = temp[0];

            return BitConverter.ToDouble(swapped, 0);
        }


    }
}
