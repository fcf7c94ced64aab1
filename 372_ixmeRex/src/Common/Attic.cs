/*
 * Encrypts and decrypts byte arrays with AES-256 in CBC mode, under a key derived
 * deterministically from a 32-bit seed, so instances built from the same seed can read each
 * other's output. The constructor derives the key once. Each Forward draws a fresh random IV and
 * prefixes it to the ciphertext, and Reverse reads it back from the first 16 bytes. The plaintext
 * travels behind a 16-byte header whose last byte holds its length.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using ixmeRex.Utility;
using telvoTor.Utility;

namespace ixmeRex.Common
{
    class Attic
    {
       private byte[]  keyData;
       private byte[]  IVData;

        //-- MEMBER functions

        public Attic(uint signOn)
       {
          KeyBuild0(signOn);            // + keydata
          GenerateIV();                 // + IVData
       }

        public byte[] Forward(byte[] raw)
       {
           return Encrypt(raw);
       }

        public byte[] Reverse(byte[] raw)
       {
          return Decrypt(raw);
       }

        private byte[] Encrypt(byte[] src)
       {
          // generate IV in front of encrypted data.

           // Create a new instance of the AesCryptoServiceProvider
           // class.  This generates a new key and initialization 
           // vector (IV).
           AesCryptoServiceProvider myAes = new AesCryptoServiceProvider();
           myAes.BlockSize = 128;
           myAes.KeySize = 256;

           // A new IV on every call means encrypting the same input twice gives different output;
           // the IV is kept in IVData so it can be written in front of the ciphertext below.
           GenerateIV();

           myAes.IV=IVData;
           myAes.Key = keyData;

           myAes.Mode = CipherMode.CBC;
           myAes.Padding = PaddingMode.Zeros;

           // The header is 15 fixed filler bytes plus one length byte, and zero padding then fills
           // to a multiple of 16. Example: 5 input bytes give 21, padded to 32, so the output is
           // 16 IV bytes + 32 = 48 bytes. The length is cast to a byte, so only its low 8 bits are
           // kept.
           int srcLen = src.Length+16;
           byte[] srcEx = new byte[srcLen];

           //## Extend src with generated padding, and its original len
           int ptr=0;
           for (int i=0;i<15;i++)
           {
               srcEx[ptr++]=(byte)0xa6;
           }
           srcEx[ptr++]=(byte)src.Length;
           Buffer.BlockCopy(src,0,srcEx,ptr,src.Length);

           //## Now encrypt fake src
           byte[] temp=null;
           using (MemoryStream msEncrypt = new MemoryStream())
           {
               using (CryptoStream csEncrypt = new CryptoStream(msEncrypt,
                       myAes.CreateEncryptor(), CryptoStreamMode.Write))
               {
                   csEncrypt.Write(srcEx,0,srcEx.Length);
                   csEncrypt.Close();
               }
               temp = msEncrypt.ToArray();
               byte[] data=new byte[temp.Length+IVData.Length];

                Buffer.BlockCopy(IVData,0,data,0,IVData.Length);
                Buffer.BlockCopy(temp, 0, data, IVData.Length, temp.Length);

                return data;
            }
        }

       private void GenerateIV()
       {
           //* first generate IV random number
           int n=16;
           byte[] buffIV=new Byte[n];

           RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
           rng.GetBytes(buffIV);

           IVData=new byte[16];
           Buffer.BlockCopy(buffIV,0,IVData,0,16);
       }

        private byte[] Decrypt(byte[] src)
       {
            AesCryptoServiceProvider myAes = new AesCryptoServiceProvider(); 
            myAes.BlockSize = 128;
            myAes.KeySize = 256;
            byte[] iv=new byte[16];
            Buffer.BlockCopy(src,0,iv,0,16);
            myAes.IV=iv;
            myAes.Key = keyData;
            myAes.Mode = CipherMode.CBC;
            myAes.Padding = PaddingMode.Zeros;

            ICryptoTransform ict = myAes.CreateDecryptor();
            try
            {
                byte[] buffer = ict.TransformFinalBlock(src, 16, src.Length-16);
                int maxLen = buffer.Length-16;
                // The length comes from the header byte, because zero padding cannot be told apart
                // from trailing zero data. Example: the 48-byte output above decrypts to 32 bytes,
                // so maxLen is 16 and buffer[15] is 5; (16-5)&0xFF = 11, so len = 5.
                int len = maxLen-((maxLen-buffer[15]) & 0xFF);
                byte[] plain = new byte[len];
                Buffer.BlockCopy(buffer,16,plain,0,len);
                return plain;
            }
            finally
            {
                if (ict != null)
                    ict.Dispose();
            }
        }

        //* key building ops
        private void KeyBuild0(uint signOn)
        {
           //* determine  common base....key32
            uint mul=13807;
            int a1=15;
            int a2=23;
            int n1=56;
            int n2=85;

            byte []arr=null;

            // The first call allocates the 128-byte array; the loop below then overwrites all 128
            // bytes with 32 seed-derived words in the machine's byte order.
            KeyBuild1(ref arr);     //* generate databse/arr[128]
            for (int i=0;i<32;i++)
            {
                byte [] blk=BitConverter.GetBytes(signOn);
                // The seed steps by mul for each word and wraps around on overflow in the default
                // unchecked context.
                signOn+=mul;

                Buffer.BlockCopy(blk,0,arr,i*4,4);
            }

            //* attempt to alter database over few stages
            for (int i=5;i<9;i++)
            {
               KeyBuild1(ref arr);
               KeyBuild2(ref arr);
            }

            // Scans indices a1 up to a2 for the first byte strictly between n1 and n2; if none
            // matches, ptr stops at a2.
            int ptr=a1;
            while (ptr<a2)
            {
               if (arr[ptr]>n1 && arr[ptr]<n2)  break;
               ptr++;
            }

            // copy key32 from retrieved ptr position in arr
            byte[] k32=new byte[32];
            // The byte found is itself the start offset of the 32-byte key inside arr, so the same
            // seed always yields the same key.
            Buffer.BlockCopy(arr,arr[ptr],k32,0,32);
            keyData=k32;
        }
 
        //* funcs for arr[128]
        private void KeyBuild1(ref byte []arr)
        {
           int a=65;    //* mul
           int b=34;    //* add

           int L1=212;

           if (arr==null) arr=new byte[128];

           for (int i=0;i<128;i++)
           {
               byte x=(byte)((i*a+b) & 0XFF);
               arr[i]=(byte)(arr[i]^x);

               if (arr[i]<L1) arr[i]++;
           }

           // This second pass XORs each byte with the byte four places ahead when that byte is
           // below 90. Index i+4 is not yet touched in this pass, so first-pass values are read.
           for (int i=0;i<128-8;i++)
           {
               byte x=arr[i+4];
               if (x<90)
               {
                   arr[i]=(byte)(arr[i]^x);
               }
           }
        }

        private void KeyBuild2(ref byte []arr)
        {
            ArrayHelper.Reformat(ref arr);
        }
    }
}
