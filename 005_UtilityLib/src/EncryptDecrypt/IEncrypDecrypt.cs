/*
 * Two-way text cipher contract in which Decrypt reverses Encrypt.
 */
namespace UtilityLib.EncryptDecrypt
{
    public interface IEncrypDecrypt
    {
        string Encrypt(string text);
        string Decrypt(string text);
    }
}
