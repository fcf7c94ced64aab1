/*
 * Wraps another Encoding so that its displayed encoding name and code page name can be replaced
 * while the real work stays with the wrapped instance. Each constructor passes the wrapped
 * encoding's code page to the base Encoding, then Initialize stores the wrapped instance and the
 * optional names. A null name falls back to the base or numeric default. Every count and
 * conversion override forwards to the stored encoding, and Equals compares the wrapped encoding
 * plus both names.
 */
using System;
using System.Text;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// &lt;inheritdoc cref="Encoding"/&gt;
    /// 
    /// Created to get around the problem that the native implementation destroys the original name.
    /// </summary>
    public class DisplayCustomizedEncoding : Encoding
    {
        /// <summary>
        /// See <see cref="Encoding(int)"/>.
        /// </summary>
        public DisplayCustomizedEncoding(Encoding encoding, string displayedName, string displayedCodePageName)
            : base(encoding.CodePage)
        {
            // Either display name may be null; that name then shows the default from CodePageName
            // or EncodingName.
            this.Initialize(encoding, displayedName, displayedCodePageName);
        }

        /// <summary>
        /// See <see cref="Encoding(int)"/>.
        /// </summary>
        public DisplayCustomizedEncoding(Encoding encoding)
            : base(encoding.CodePage)
        {
            // With no custom names, CodePageName gives the code page number as text and
            // EncodingName gives the base name.
            this.Initialize(encoding);
        }

        /// <summary>Displayed code page name, or the code page number when none is given.</summary>
        public string CodePageName
        {
            get
            {
                // Example: code page 1252 with no displayed code page name returns "1252".
                return _displayedCodePageName ?? this.CodePage.ToString();
            }
        }

        /// <summary>See <see cref="Encoding.EncodingName"/></summary>
        public override string EncodingName
        {
            get
            {
                // Only this name is overridden; other name properties such as WebName come from
                // the base Encoding built on the same code page.
                return _displayedName ?? base.EncodingName;
            }
        }

        private void Initialize(Encoding encoding, string displayedName = null, string displayedCodePageName = null)
        {
            if (encoding == null)
                throw new ArgumentNullException("encoding");

            // _encoding receives every byte and char conversion below.
            _encoding = encoding;
            _displayedName = displayedName;
            _displayedCodePageName = displayedCodePageName;
        }

        /// <summary>
        /// See <see cref="Encoding.Equals(object)"/>
        /// </summary>
        public override bool Equals(object value)
        {
            bool equals = false;
            DisplayCustomizedEncoding displayCustomizedEncoding = value as DisplayCustomizedEncoding;
            // A plain Encoding, even the wrapped one itself, is never equal to a wrapper, because
            // the cast yields null.
            if (displayCustomizedEncoding != null &&
                _encoding.Equals(displayCustomizedEncoding._encoding) &&
                _displayedName == displayCustomizedEncoding._displayedName &&
                _displayedCodePageName == displayCustomizedEncoding._displayedCodePageName
                )
            {
                equals = true;
            }
            return equals;
        }

        /// <summary>
        /// See <see cref="Encoding.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            // The hash takes no account of the display names that Equals compares.
            return base.GetHashCode();
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetByteCount(char[],int,int)"/&gt;
        /// </summary>
        public override int GetByteCount(char[] chars, int index, int count)
        {
            // Each count and conversion override forwards unchanged, so results and exceptions are
            // the wrapped encoding's own.
            return _encoding.GetByteCount(chars, index, count);
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetBytes(char[],int,int,byte[],int)"/&gt;
        /// </summary>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            return _encoding.GetBytes(chars, charIndex, charCount, bytes, byteIndex);
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetCharCount(byte[],int,int)"/&gt;
        /// </summary>
        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return _encoding.GetCharCount(bytes, index, count);
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetChars(byte[],int,int,char[],int)"/&gt;
        /// </summary>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            return _encoding.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetMaxByteCount(int)"/&gt;
        /// </summary>
        public override int GetMaxByteCount(int charCount)
        {
            // Max counts also come from the wrapped encoding, so buffers sized from them fit its
            // output.
            return _encoding.GetMaxByteCount(charCount);
        }

        /// <summary>
        /// &lt;inheritdoc cref="Encoding.GetMaxCharCount(int)"/&gt;
        /// </summary>
        public override int GetMaxCharCount(int byteCount)
        {
            return _encoding.GetMaxCharCount(byteCount);
        }

        private string _displayedCodePageName;
        private string _displayedName;
        /// <summary>
        /// Set only in Initialize, which rejects null, so it is non-null afterwards.
        /// </summary>
        private Encoding _encoding;
    }
}
