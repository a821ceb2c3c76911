namespace QuareFen.Logging;

/// <summary>
/// Appends to one log file and, before a write would take it past the size limit, renames it to
/// backup 1 (older backups move up one index, the oldest is deleted) and starts the file anew.
/// </summary>
internal class RollingFileBySizeStream : Stream
{
    private readonly string fileName;
    private readonly long rollingSizeBytes;
    private readonly int maxSizeRollBackups;
    private readonly bool preserveLogFileNameExtension;
    private readonly FileShare fileShare;
    private FileStream stream;

    /// <summary>
    /// Opens the file to append, creating its folder when it is missing.
    /// </summary>
    /// <param name="fileName">The path of the current log file.</param>
    /// <param name="rollingSizeKB">The size in kilobytes that a file may not pass.</param>
    /// <param name="maxSizeRollBackups">How many backups are kept; 0 keeps none.</param>
    /// <param name="preserveLogFileNameExtension">Puts the backup index before the extension.</param>
    /// <param name="fileShared">Lets other processes write the file too.</param>
    public RollingFileBySizeStream(string? fileName, int rollingSizeKB, int maxSizeRollBackups, bool preserveLogFileNameExtension, bool fileShared)
    {
        this.fileName = Path.GetFullPath(fileName!);
        this.rollingSizeBytes = rollingSizeKB * 1024L;
        this.maxSizeRollBackups = maxSizeRollBackups;
        this.preserveLogFileNameExtension = preserveLogFileNameExtension;
        this.fileShare = fileShared ? FileShare.ReadWrite : FileShare.Read;

        Directory.CreateDirectory(Path.GetDirectoryName(this.fileName)!);
        this.stream = OpenFile();
    }

    /// <inheritdoc />
    public override bool CanRead => false;

    /// <inheritdoc />
    public override bool CanSeek => false;

    /// <inheritdoc />
    public override bool CanWrite => true;

    /// <inheritdoc />
    public override long Length => throw new NotSupportedException();

    /// <inheritdoc />
    public override long Position
    {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
    }

    /// <inheritdoc />
    public override void Write(byte[] buffer, int offset, int count)
    {
        Write(buffer.AsSpan(offset, count));
    }

    /// <summary>
    /// Rolls first when the file is not empty and the bytes would take it past the limit, so a
    /// write is never split between two files.
    /// </summary>
    public override void Write(ReadOnlySpan<byte> buffer)
    {
        if (stream.Length > 0 && stream.Length + buffer.Length > rollingSizeBytes)
        {
            Roll();
        }

        stream.Write(buffer);
    }

    /// <inheritdoc />
    public override void Flush()
    {
        stream.Flush();
    }

    /// <inheritdoc />
    public override int Read(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            stream.Dispose();
        }

        base.Dispose(disposing);
    }

    private FileStream OpenFile()
    {
        return new FileStream(fileName, FileMode.Append, FileAccess.Write, fileShare);
    }

    private void Roll()
    {
        stream.Dispose();

        if (maxSizeRollBackups <= 0)
        {
            File.Delete(fileName);
        }
        else
        {
            // The oldest backup goes, the others move up one index, highest first, so backup 1 is
            // always the newest.
            File.Delete(GetBackupFileName(maxSizeRollBackups));
            for (int i = maxSizeRollBackups - 1; i >= 1; i--)
            {
                if (File.Exists(GetBackupFileName(i)))
                {
                    File.Move(GetBackupFileName(i), GetBackupFileName(i + 1));
                }
            }

            File.Move(fileName, GetBackupFileName(1));
        }

        stream = OpenFile();
    }

    /// <summary>
    /// "app.log" gives "app.log.1", or "app.1.log" when the extension is preserved.
    /// </summary>
    private string GetBackupFileName(int backupIndex)
    {
        if (!preserveLogFileNameExtension)
        {
            return LogFileNaming.CreateRollingBackupFileName(fileName, backupIndex);
        }

        string extension = Path.GetExtension(fileName);
        return LogFileNaming.CreateRollingBackupFileName(fileName[..^extension.Length], backupIndex) + extension;
    }
}
