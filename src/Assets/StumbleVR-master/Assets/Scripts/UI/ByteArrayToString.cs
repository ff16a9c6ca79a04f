/*
 * Converts strings to UTF-8 bytes and back with System.Text.Encoding.
 */
using System.Text;

public static class ByteArrayToString {

    public static byte[] GetBytes(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }

    public static string GetString(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }
}
