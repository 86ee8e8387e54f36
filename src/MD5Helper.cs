/*
 * Computes a file's MD5 by streaming the file through the hash, then formats the 16-byte digest as
 * 32 lowercase hex characters.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

public static class MD5Helper
{
    public static string FileMD5(string filePath)
    {
        byte[] retVal;
        using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        using (MD5 md5 = new MD5CryptoServiceProvider())
        {
            retVal = md5.ComputeHash(file);
        }

        return ByteArrayToString(retVal);
    }

    static string ByteArrayToString(byte[] arrInput)
    {
        int i;
        StringBuilder sOutput = new StringBuilder(arrInput.Length);
        for (i = 0; i < arrInput.Length; i++)
        {
            // The x2 format gives two lowercase digits per byte, so 10 becomes 0a.
            sOutput.Append(arrInput[i].ToString("x2"));
        }

        return sOutput.ToString();
    }
    
    
}
