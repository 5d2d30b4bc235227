// Stand-in for the native file picker plugin: no platform dialog here; an export reports success, the file stays where it was written.
public static class NativeFilePicker
{
    public delegate void FilesExportedCallback(bool success);

    /// <summary>Would offer the file to the platform's share/export dialog; here it only reports success.</summary>
    public static void ExportFile(string filePath, FilesExportedCallback callback)
    {
        callback?.Invoke(System.IO.File.Exists(filePath));
    }
}
