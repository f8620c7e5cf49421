/*
 * Holds a blur flag, a radius and an image; HexToStream turns hex text such as "0aff" into a
 * two-byte memory stream.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace VelreRex.Renders
{
    public class AESRenderer
    {
        public bool isBlur { get; set; }
        public int blurRadius { get; set; }
        public ImageSource Image { get; set; }

        public Stream HexToStream(string hex)
        {
            return new MemoryStream(Convert.FromHexString(hex));
        }
    }
}
