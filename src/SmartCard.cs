/*
 * Thin wrapper over the Windows smart card API for listing readers, polling their state and
 * exchanging APDUs with one card. The constructor opens a user-scope context that every later call
 * reuses. Connect stores the card handle and the active protocol in io, which Transmit and
 * Reconnect then use, so Connect must come before them. Failures raise SmartCardException carrying
 * the raw code, except for the two codes that CheckError lets through; Connect failures instead
 * raise SmartCardConnectException. Dispose disconnects and releases the context without checking
 * the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SK_Token
{
    /// <summary>
    /// The code is cast from the uint ERROR, so codes with the high bit set become negative ints;
    /// 0x8010000B, for example, ends up negative.
    /// </summary>
    public class SmartCardException : Exception
    {
        public SmartCardException(int result)
        {
            HResult = result;
        }
        public int Result
        {
            get { return HResult; }
        }
    }

    /// <summary>
    /// The reader name becomes the message, and the failing code is kept in HResult.
    /// </summary>
    public class SmartCardConnectException : Exception
    {
        public SmartCardConnectException(string reader, int result) : base(reader)
        {
            HResult = result;
        }
        public int Result
        {
            get { return HResult; }
        }
    }

    class SmartCard : IDisposable
    {

        #region DLL Import

        [DllImport("WinScard.dll", SetLastError = false)]
        static extern ERROR SCardEstablishContext(SCOPE dwScope, IntPtr notUsed1, IntPtr notUsed2, out IntPtr phContext);

        [DllImport("WinScard.dll", SetLastError = false)]
        static extern ERROR SCardReleaseContext(IntPtr phContext);

        [DllImport("WinScard.dll", SetLastError = false, CharSet = CharSet.Unicode)]
        static extern ERROR SCardConnect(IntPtr hContext, string cReaderName, SHARE dwShareMode, PROTOCOL dwPreferredProtocols, out IntPtr phCard, ref PROTOCOL pdwActiveProtocol);

        [DllImport("WinScard.dll", SetLastError = false)]
        static extern ERROR SCardReconnect(IntPtr hCard, SHARE dwShareMode, PROTOCOL dwPreferredProtocols, DISPOSITION dwInitialization, ref PROTOCOL pdwActiveProtocol);

        [DllImport("WinScard.dll", SetLastError = false)]
        static extern ERROR SCardDisconnect(IntPtr hCard, DISPOSITION Disposition);

        [DllImport("WinScard.dll", SetLastError = false, CharSet = CharSet.Unicode)]
        static extern ERROR SCardListReaders(IntPtr hContext, string mszGroups, string mszReaders, ref uint pcchReaders);

        /// <summary>
        /// pioRecvRequest is declared as IntPtr so that IntPtr.Zero can be passed for it.
        /// </summary>
        [DllImport("winscard.dll", SetLastError = false)]
        static extern ERROR SCardTransmit(IntPtr hCard, ref SCARD_IO_REQUEST pioSendRequest, byte[] SendBuff, int SendBuffLen, IntPtr pioRecvRequest, byte[] RecvBuff, ref int RecvBuffLen);

        [DllImport("winscard.dll", SetLastError = false, CharSet = CharSet.Unicode)]
        static extern ERROR SCardGetStatusChange(IntPtr hContext, Int32 dwTimeout, [In, Out] SCARD_READERSTATE[] rgReaderStates, Int32 cReaders);

        #endregion

        #region Enums/Types

        public enum DISPOSITION : uint
        {
            LEAVE_CARD = 0U,
            RESET_CARD = 1U,
            UNPOWER_CARD = 2U,
            EJECT_CARD = 3U,
        }

        public enum ERROR : uint
        {
            SCARD_S_SUCCESS = 0U,
            SCARD_E_SHARING_VIOLATION = 0X8010000B,//The smart card cannot be accessed because of other outstanding connections.
            SCARD_E_PROTO_MISMATCH = 0X8010000F, //The requested protocols are incompatible with the protocol currently in use with the card.
            SCARD_E_NO_SERVICE = 0x8010001D,
            SCARD_E_NO_READERS_AVAILABLE = 0x8010002e,
            SCARD_W_RESET_CARD = 0X80100068,
            SCARD_W_REMOVED_CARD = 0X80100069
        }

        public enum PROTOCOL : uint
        {
            UNDEFINED = 0U,
            T0 = 1U,
            T1 = 2U
        }

        struct SCARD_IO_REQUEST
        {
            public PROTOCOL dwProtocol;
            public uint cbPciLength;
        }

        public enum SCOPE : uint
        {
            USER = 0U,
            TERMINAL = 1U,
            SYSTEM = 2U,
        }

        public enum SHARE : uint
        {
            SHARED = 2U,
            EXCLUSIVE = 1U,
            DIRECT = 3U,
        }

        /// <summary>
        /// Laid out to match the native reader-state record; rgbAtr is fixed at 36 bytes to fill
        /// the native ATR buffer.
        /// </summary>
        public struct SCARD_READERSTATE
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string szReader;
            public IntPtr pvUserData;
            public STATE dwCurrentState;
            public STATE dwEventState;
            public uint cbAtr;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] rgbAtr;
        }

        /// <summary>
        /// Flags to get reader status.
        /// </summary>
        public enum STATE : uint
        {
            SCARD_STATE_UNAWARE = 0X00000000,
            SCARD_STATE_IGNORE = 0X00000001,
            SCARD_STATE_CHANGED = 0X00000002,
            SCARD_STATE_UNKNOWN = 0X00000004,
            SCARD_STATE_UNAVAILABLE = 0X00000008,
            SCARD_STATE_EMPTY = 0X00000010,
            SCARD_STATE_PRESENT = 0X00000020,
            SCARD_STATE_ATRMATCH = 0X00000040,
            SCARD_STATE_EXCLUSIVE = 0X00000080,
            SCARD_STATE_INUSE = 0X00000100,
            SCARD_STATE_MUTE = 0X00000200,
            SCARD_STATE_UNPOWERED = 0X00000400
        }
        #endregion

        readonly IntPtr hContext;
        IntPtr hCard;
        /// <summary>
        /// cbPciLength 8 is this struct's byte size, two 4-byte fields. dwProtocol starts as
        /// UNDEFINED and is overwritten with the active protocol by SCardConnect and
        /// SCardReconnect.
        /// </summary>
        SCARD_IO_REQUEST io = new SCARD_IO_REQUEST() { dwProtocol = PROTOCOL.UNDEFINED, cbPciLength = 8 };

        public SmartCard()
        {
            CheckError(SCardEstablishContext(SCOPE.USER, IntPtr.Zero, IntPtr.Zero, out hContext));
        }

        public void Dispose()
        {
            // hCard is still zero if Connect never succeeded; both return codes are ignored.
            SCardDisconnect(hCard, DISPOSITION.LEAVE_CARD);
            SCardReleaseContext(hContext);
        }

        public List<string> Readers()
        {

            uint length = 0;
            // With a null buffer, this first call only reports the needed length in characters.
            CheckError(SCardListReaders(hContext, null, null, ref length));

            // Length stays 0 when the service or readers are absent, since CheckError tolerates
            // those codes.
            if (length == 0) return new List<string>();

            string readers = new string('\0', (int)length);
            CheckError(SCardListReaders(hContext, null, readers, ref length));
            // The result is a null-separated multi-string: "A\0B\0\0" splits into "A", "B" and
            // empty pieces, and the empty pieces are dropped, leaving ["A", "B"].
            return readers.Split('\0').Where(str => !String.IsNullOrEmpty(str)).ToList();

        }

        public SCARD_READERSTATE[] ReaderStates(List<string> readers)
        {
            SCARD_READERSTATE[] rgReaderStates = new SCARD_READERSTATE[readers.Count];
            for (int i = 0; i < readers.Count; i++)
            {
                // dwCurrentState is left at 0, SCARD_STATE_UNAWARE, so the service reports the
                // actual state in dwEventState straight away.
                rgReaderStates[i].szReader = readers[i];
            }

            // A timeout of 0 makes the call return the current states without waiting.
            CheckError(SCardGetStatusChange(hContext, 0, rgReaderStates, rgReaderStates.Length));

            return rgReaderStates;
        }

        public void Connect(string reader, SHARE shared = SHARE.SHARED, PROTOCOL proto = PROTOCOL.T0 | PROTOCOL.T1)
        {

            if (String.IsNullOrEmpty(reader)) throw new ArgumentNullException("reader", "No reader found");
            // The default T0 | T1, value 3, lets the service pick either protocol; the one chosen
            // is written into io.dwProtocol for Transmit.
            var result = SCardConnect(hContext, reader, shared, proto, out hCard, ref io.dwProtocol);
            if (result != ERROR.SCARD_S_SUCCESS)
            {
                throw new SmartCardConnectException(reader, (int) result);
            }
        }

        public void Reconnect(SHARE shared = SHARE.SHARED, PROTOCOL proto = PROTOCOL.T0 | PROTOCOL.T1, DISPOSITION dispos = DISPOSITION.LEAVE_CARD)
        {
            // Also refreshes io.dwProtocol, in case the protocol changes on reconnect.
            CheckError(SCardReconnect(hCard, shared, proto, dispos, ref io.dwProtocol));
        }

        public Tuple<byte[], byte[]> Transmit(params byte[] data)
        {
            // The whole response, including its two status bytes, has to fit in these 1024 bytes.
            byte[] recv = new byte[1024];
            int length = recv.Length;

            CheckError(SCardTransmit(hCard, ref io, data, data.Length, IntPtr.Zero, recv, ref length));

            // The last two bytes are the status word: a 5-byte response gives status from bytes 3
            // and 4 and a 3-byte data array.
            byte[] status = new byte[] { recv[length - 2], recv[length - 1] };
            Array.Resize(ref recv, length - 2);

            return new Tuple<byte[], byte[]>(status, recv);
        }

        void CheckError(ERROR err)
        {
            // No service and no readers pass as success, so those cases produce empty results
            // rather than an exception.
            if (err != ERROR.SCARD_S_SUCCESS && err != ERROR.SCARD_E_NO_SERVICE && err != ERROR.SCARD_E_NO_READERS_AVAILABLE)
                throw new SmartCardException((int) err);
        }
    }
}
