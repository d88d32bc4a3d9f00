using System.Linq;

namespace Encoding.Interop
{
   /// <summary>
   /// The text form in which the settings keep passwords: the UTF-8 bytes of the text written in
   /// base 52, two letters a byte (the byte's high and low base-52 digit), so "A" gives "BN".
   /// </summary>
   public static class Base52
   {
      private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

      public static readonly byte[] K1 = new byte[0];
      public static readonly byte[] K3 = new byte[0];

      public static string Encode(string text)
      {
         if (string.IsNullOrEmpty(text))
            return "";
         return string.Concat(System.Text.Encoding.UTF8.GetBytes(text).Select(b => $"{Alphabet[b / 52]}{Alphabet[b % 52]}"));
      }

      public static string Decode(string encoded)
      {
         if (string.IsNullOrEmpty(encoded))
            return "";
         return FromBytes(Decode(System.Text.Encoding.ASCII.GetBytes(encoded)));
      }

      /// <summary>
      /// Turns encoded letters back into the bytes they stand for; bytes that are not letters of
      /// the alphabet are skipped, and a lone last letter is dropped.
      /// </summary>
      public static byte[] Decode(byte[] encoded)
      {
         var digits = encoded.Select(b => Alphabet.IndexOf((char)b)).Where(d => d >= 0).ToArray();
         return Enumerable.Range(0, digits.Length / 2).Select(i => (byte)(digits[2 * i] * 52 + digits[2 * i + 1])).ToArray();
      }

      public static string FromBytes(byte[] bytes)
      {
         return System.Text.Encoding.UTF8.GetString(bytes);
      }
   }
}
