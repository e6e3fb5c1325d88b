/*
 * Contract for named-value storage; reads and listings take a sub key, but SetValue takes none.
 */
namespace IXVEVO.Omen.Core.Common.Storage
{
    public interface IStorage
    {
        object GetValue(string subKey, string name);

        void SetValue(string name, object value);

        void CreateSubKey(string subKey);

        string[] GetSubKeyNames(string subKey);

        string[] GetValueNames(string subKey);
    }
}
