// Stand-in for ABP's virtual file system (Volo.Abp.VirtualFileSystem, not served here): the file sets
// that modules embed; the host serves them as static files.
using Microsoft.Extensions.FileProviders;

namespace Volo.Abp.VirtualFileSystem;

public class AbpVirtualFileSystemOptions
{
    public VirtualFileSetList FileSets { get; } = new();
}

public class VirtualFileSetList : List<IFileProvider>
{
    public void AddEmbedded<T>() => Add(new EmbeddedFileProvider(typeof(T).Assembly));
}
