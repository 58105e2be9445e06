// Stand-in for AsyncIO.FileSystem.AsyncFile: copies a file with asynchronous streams.
using System.IO;
using System.Threading.Tasks;

namespace AsyncIO.FileSystem
{
    public static class AsyncFile
    {
        public static async Task CopyAsync(string sourceFileName, string destFileName, bool overwrite)
        {
            using (var source = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
            using (var dest = new FileStream(destFileName, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, true))
            {
                await source.CopyToAsync(dest);
            }
        }
    }
}
