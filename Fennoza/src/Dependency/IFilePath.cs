/*
 * Contract for platform code returning a path and GetLenguages text.
 */
namespace Fennoza.Dependency
{
    public interface IFilePath
    {
        string GetPath();
        string GetLenguages();
    }
}
