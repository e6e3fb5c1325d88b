/*
 * Opens a resource embedded in this assembly; a name with no such resource gives null.
 */
using System.IO;

namespace IXVEVO.Omen.Core.Model.DataStructure
{
    public static class CommonDataStructureHelper
    {
        public static Stream GetAJsonStreamFromCommonDataStructure(string resourceName)
        {
            return typeof(CommonDataStructureHelper).Assembly.GetManifestResourceStream(resourceName);
        }
    }
}
