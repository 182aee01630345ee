using System;
using System.IO;

public static class FileHelper {
    /// <summary>
    /// Any failure returns false with null content, unless throwException is set. The reader is not
    /// closed if ReadToEnd throws.
    /// </summary>
    public static bool ReadFile(string filePath, out string content, bool throwException = false) {
        try {
            var reader = new StreamReader(filePath);
            content = reader.ReadToEnd();
            reader.Close();
            return true;
        } catch {
            content = null;
            if (throwException) {
                throw;
            }
            return false;
        }
    }
    /// <summary>
    /// Reuses the caller's buffer when it is large enough, so bytes past the returned count may be
    /// stale. Returns 0 on any error, the same as for an empty file.
    /// </summary>
    public static int ReadFile(string filePath, ref byte[] content) {
        try {
            var stream = File.OpenRead (filePath);
            var size = (int)stream.Length;
            if (content == null || content.Length < size)
            {
                content = new byte[size];
            }
            var count = stream.Read (content, 0, size);
            stream.Close ();
            if (count != size) {
                throw new System.Exception("unexcpected read data length");
            }
            return count;
        } catch {
            return 0;
        }
    }

    public static long GetFileSize(string filePath) {
        try {
            var fileInfo = new FileInfo(filePath);
            return fileInfo.Length;
        } catch {
            return 0;
        }
    }
    
    public static void CopyAll(string sourceDir, string targetDir) {
        var di1 = new DirectoryInfo(sourceDir);
        var di2 = new DirectoryInfo(targetDir);
        CopyAll(di1, di2);
    }

    public static void CopyAllExceptMetaFile(string sourceDir, string targetDir) {
        var di1 = new DirectoryInfo(sourceDir);
        var di2 = new DirectoryInfo(targetDir);
        CopyAll(di1, di2, IsMetaFile);
    }

    public static bool IsMetaFile(FileInfo fi) {
        return fi.Extension == ".meta";
    }

    public static void CopyAll(DirectoryInfo source, DirectoryInfo target, Func<FileInfo, bool> skipPredicate = null) {
        // Case-insensitive compare, so a copy onto itself is skipped even on case-sensitive file
        // systems.
        if (source.FullName.ToLower() == target.FullName.ToLower()) {
            // we are copy into same directory, can lead to infinitive loop
            return;
        }
        CopyAllInternal(source, target, skipPredicate);
    }

    /// <summary>
    /// Each subfolder is checked against the top target, which stops recursion when the target is
    /// nested inside the source.
    /// </summary>
    static void CopyAllInternal(DirectoryInfo source, DirectoryInfo target, Func<FileInfo, bool> skipPredicate, DirectoryInfo rootTarget = null) {
        if (source.FullName.ToLower() == (rootTarget ?? target).FullName.ToLower()) {
            // we are copy into same directory, can lead to infinitive loop
            return;
        }

        if (!target.Exists) {
            target.Create();
        }
        foreach (var fi in source.GetFiles()) {
            if (skipPredicate != null && skipPredicate(fi)) {
                continue;
            }
            // Existing files in the target are overwritten.
            fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
        }
        foreach (var diSourceSubDir in source.GetDirectories()) {
            var nextTargetSubDir = new DirectoryInfo(Path.Combine(target.FullName, diSourceSubDir.Name));
            CopyAllInternal(diSourceSubDir, nextTargetSubDir, skipPredicate, rootTarget ?? target);
        }
    }
}
