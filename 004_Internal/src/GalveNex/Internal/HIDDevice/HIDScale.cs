/*
 * Reads one weight from the first HID device that matches a vendor and product id and converts it
 * to pounds. ReadWeight keeps reading input reports until report 3 arrives with a final status,
 * and ToPounds scales the raw value by the report's unit code. Each call opens and disposes its
 * own stream, so nothing is kept between reads.
 */
using System;
using System.Linq;
using HidSharp;

namespace GalveNex.Internal.HIDDevice
{
    /// <summary>
    /// Reads a USB HID point-of-sale scale: input report 3 holds status, unit, a signed decimal
    /// exponent and the weight as a little-endian 16-bit value.
    /// </summary>
    public static class HIDScale
    {
        /// <summary>
        /// The stable weight in pounds, read within timeout milliseconds.
        /// </summary>
        /// <param name="vendorId">hex, such as "0x0922"</param>
        public static decimal ReadWeight(string vendorId, string productId, int timeout)
        {
            // Convert.ToInt32 with base 16 accepts an optional 0x prefix, so "0x0922" and "0922"
            // both give 2338.
            int vid = Convert.ToInt32(vendorId, 16), pid = Convert.ToInt32(productId, 16);
            HidDevice device = DeviceList.Local.GetHidDevices(vid, pid).FirstOrDefault()
                ?? throw new Exception($"No USB scale found with vendor {vendorId} and product {productId}");
            using HidStream stream = device.Open();
            stream.ReadTimeout = timeout;
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            while (true)
            {
                byte[] report = stream.Read();
                // Reports shorter than six bytes or with another report id are skipped. Status
                // codes other than 2, 4, 5 and 6 also fall through and keep the loop reading.
                if (report.Length >= 6 && report[0] == 3)
                {
                    switch (report[1])
                    {
                        case 2:
                            return 0;
                        case 4:
                            // Example: bytes 4 and 5 of 0x10 and 0x27 give 10000, and exponent
                            // byte 0xFE read as sbyte is -2, so the weight is 100.00 in the unit
                            // named by byte 2.
                            return ToPounds((report[4] | report[5] << 8) * (decimal)Math.Pow(10, (sbyte)report[3]), report[2]);
                        case 5:
                            throw new Exception("The scale reads below zero");
                        case 6:
                            throw new Exception("The scale is overloaded");
                    }
                }
                // The deadline is only checked after a read returns; ReadTimeout separately bounds
                // each single read.
                if (DateTime.Now > until)
                    throw new TimeoutException("The scale did not settle within " + timeout + " ms");
            }
        }

        static decimal ToPounds(decimal weight, byte unit)
        {
            // The conversion divides by 453.59237, the grams in a pound, multiplies by 2.20462262,
            // the pounds in a kilogram, divides by 16, or passes the value through unchanged. Any
            // other unit code throws.
            switch (unit)
            {
                case 2: return weight / 453.59237m;
                case 3: return weight * 2.20462262m;
                case 11: return weight / 16;
                case 12: return weight;
                default: throw new Exception("Unknown scale unit " + unit);
            }
        }
    }
}
