/*
 * Key-value credential store under a base name, with store, remove, read and exists-check by
 * string key.
 */
namespace Pelmeto.BL.Interfaces
{
    public interface IAccountManager
    {
        string AccountManagerBaseName { get; }
        void StoreCredential(string key, string value);
        void RemoveCredential(string key);
        string GetCredential(string key);
        bool ContainsCredential(string key);
    }
}
