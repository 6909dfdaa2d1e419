/*
 * Declares P/Invoke entry points into OCAPI.dll, imported by ordinal, for managing remote links
 * and for looking up remote resource keys, plus a helper that rebuilds a string from consecutive
 * integer values. MULTITCPAddLink returns the link handle through its out parameter, and the other
 * link calls take that handle. The helper reads values from the source chosen by nSrc and splits
 * each value into four bytes, low byte first. It stops at the first zero byte and decodes the
 * bytes it has collected as UTF-8.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Calleno.OpenCNC
{
    public static class RemoteOcApi
    {
        /* ============================================================================ *
         *                               OCAPI.dll - Link                               *
         * ============================================================================ */
        // MULTITCP link management functions
        [DllImport("OCAPI.dll", CharSet = CharSet.Unicode, EntryPoint = "#1901")]
        public static extern int MULTITCPAddLink(string IP, out IntPtr lpLinkHandle, uint timeout);

        // Remove link between remote and PC
        [DllImport("OCAPI.dll", EntryPoint = "#1902")]
        public static extern int MULTITCPRemoveLink(IntPtr lpLinkHandle);

        //Check handle exist or not
        [DllImport("OCAPI.dll", EntryPoint = "#1903")]
        public static extern int MULTITCPisHandleExit(IntPtr lpLinkHandle);

        // Connect with remote
        [DllImport("OCAPI.dll", CharSet = CharSet.Unicode, EntryPoint = "#1904")]
        public static extern int MultiTCPConnect(IntPtr lpLinkHandle, string IP);

        // Disconnect with remote
        [DllImport("OCAPI.dll", EntryPoint = "#1905")]
        public static extern int MultiTCPDisconnect(IntPtr lpLinkHandle);

        // Check if remote is connected
        [DllImport("OCAPI.dll", EntryPoint = "#1906")]
        public static extern int MultiTCPIsConnected(IntPtr lpLinkHandle, ref bool isConnected);


        /* ============================================================================ *
         *                        OCAPI.dll - Global Variables                          *
         * ============================================================================ */
        [DllImport("OCAPI.dll", CharSet = CharSet.Unicode, EntryPoint = "#1228")]
        public static extern int MultiTCPResMgr_RemoteLookup(IntPtr lpLinkHandle, string lpszKey, StringBuilder lpBuffer,
            int nLength);


        // HELPER FUNCTION: Reads a string packed four bytes per value from consecutive registers
        public static string MultiTCPCncLoadStringExt(IntPtr lpLinkHandle, int nSrc, int nNo)
        {
            // Holds the non-zero bytes in read order. The zero terminator itself is never added.
            var bytes = new System.Collections.Generic.List<byte>();
            var valueBytes = new byte[4];
            bool eol = false;
            int nVal = 0;

            // The loop has no count limit. Only a zero byte ends it.
            for (int i = 0; false == eol; i++)
            {
                // If nSrc matches no case, nVal keeps its previous value. On the first pass that
                // value is 0, so the string ends at once and the result is empty.
                switch (nSrc)
                {
                    case (int)eOperateSrc.OPERATE_REGISTRY:
                        nVal = CKrnlAPI.MultiTCPRegistryGetValue(lpLinkHandle, nNo);
                        break;
                    case (int)eOperateSrc.OPERATE_MACRO:
                        nVal = Convert.ToInt32(RemoteCnc.GlobalVar.Dump(lpLinkHandle, nNo, 1)[0]);
                        break;
                    case (int)eOperateSrc.OPERATE_KERNEL:
                        nVal = CKrnlAPI.MultiTCPLgcGetRRegister(lpLinkHandle, nNo);
                        break;
                }

                // String end with char(0)
                valueBytes[0] = (byte)(nVal & (0xFF));
                valueBytes[1] = (byte)((nVal & (0xFF00)) / (0x100));
                valueBytes[2] = (byte)((nVal & (0xFF0000)) / (0x100) / (0x100));
                // The mask is a uint literal, so the AND is done as long. The top byte then comes
                // out unsigned even when nVal is negative.
                valueBytes[3] = (byte)((nVal & (0xFF000000)) / (0x100) / (0x100) / (0x100));

                // Example: nVal 0x00434241 gives the bytes 0x41, 0x42, 0x43, 0x00. "ABC" is kept
                // and the zero sets eol.
                for (int j = 0; j < 4; j++)
                {
                    if (valueBytes[j] != 0)
                        bytes.Add(valueBytes[j]);
                    else
                    {
                        eol = true;
                        break;
                    }
                }

                // Moves to the next register or variable number, so each value supplies the next
                // four bytes.
                nNo++;
            }

            byte[] utf8Bytes = new byte[bytes.Count];
            bytes.CopyTo(utf8Bytes);

            // The bytes from all values are joined before decoding, so a multi-byte UTF-8
            // character may span two values. The text is converted to UTF-16 and then decoded into
            // chars.
            byte[] utf16Bytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8Bytes);

            int charCount = Encoding.Unicode.GetCharCount(utf16Bytes, 0, utf16Bytes.Length);
            char[] decoded_chars = new char[charCount];
            Encoding.Unicode.GetChars(utf16Bytes, 0, utf16Bytes.Length, decoded_chars, 0);

            return new string(decoded_chars);
        }
    }
}
