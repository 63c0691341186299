/*
 * Sends a byte array to a named Windows printer as one RAW spooler job through winspool.drv.
 * SendBytes opens the printer, starts a document and a page, and writes every byte. It then ends
 * the page, the document and the printer connection in reverse order. Nested finally blocks make
 * sure the document is ended and the printer handle is closed even when a later step throws.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace GalveNex.Internal.StationPrinter.SDK
{
    /// <summary>
    /// Sends a document's bytes unchanged to a printer through the Windows spooler, as label
    /// printers (ZPL, EPL) expect.
    /// </summary>
    public static class RawPrinter
    {
        /// <summary>
        /// Sequential Unicode layout that matches the Win32 DOC_INFO_1 structure that level 1
        /// expects. Leaving pOutputFile null sends the job to the printer rather than to a file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool ClosePrinter(IntPtr printer);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern int StartDocPrinter(IntPtr printer, int level, [In] DOCINFO docInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool EndDocPrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool StartPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool EndPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        /// <summary>
        /// One spooler document of the given bytes; a spooler failure throws Win32Exception.
        /// </summary>
        public static void SendBytes(string printerName, byte[] bytes, string documentName)
        {
            // IntPtr.Zero for the defaults argument opens the printer with its own default
            // settings.
            if (!OpenPrinter(printerName, out IntPtr printer, IntPtr.Zero))
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Unable to open printer '" + printerName + "'");
            try
            {
                // The RAW datatype tells the spooler to pass the bytes through without rendering.
                // StartDocPrinter returns the job id, and zero means failure.
                if (StartDocPrinter(printer, 1, new DOCINFO { pDocName = documentName, pDataType = "RAW" }) == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Unable to start a document on '" + printerName + "'");
                try
                {
                    StartPagePrinter(printer);
                    bool ok = WritePrinter(printer, bytes, bytes.Length, out int written);
                    EndPagePrinter(printer);
                    // A short write also counts as failure. For example, 100 bytes with 60 written
                    // throws even though WritePrinter returned true.
                    if (!ok || written != bytes.Length)
                        throw new Win32Exception(Marshal.GetLastWin32Error(), "Unable to send the document to '" + printerName + "'");
                }
                finally
                {
                    EndDocPrinter(printer);
                }
            }
            finally
            {
                ClosePrinter(printer);
            }
        }
    }
}
