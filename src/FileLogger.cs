namespace QuareFen.Logging
{
    /// <summary>
    /// Writes plain text lines to a file and starts a new numbered file once a file holds as many
    /// lines as the limit.
    /// </summary>
    public class FileLogger {
        private string filePathWithoutExtension;
        private string fileExtension;
        private int fileIdx;
        private Stream? stream;
        private StreamWriter? writer;

        private uint linesLimit;
        private uint printedLinesInFile;

        public event LogFileCreatedDelegate? LogFileCreated;

        public FileLogger(uint linesLimit = 10_000) {
            this.linesLimit = linesLimit;
        }

        /// <summary>
        /// Keeps the directory, base name and extension apart so rolled files get an index before
        /// the extension, e.g. "app.txt" rolls to "app_1.txt", then "app_2.txt".
        /// </summary>
        public void Open(string filePath) {
            filePathWithoutExtension = Path.Combine(Path.GetDirectoryName(filePath)!, Path.GetFileNameWithoutExtension(filePath));
            fileExtension = Path.GetExtension(filePath);

            OpenFile(filePath);
        }

        public void WriteLine(string message) {
            try
            {
                writer!.WriteLine(message);
                printedLinesInFile++;
                // The check runs after the write, so a file that has just reached linesLimit lines
                // is closed and the next line goes to a new file.
                if (printedLinesInFile >= linesLimit)
                {
                    OpenNewLogFile();
                }
            }
            catch (ObjectDisposedException)
            { }
        }

        private void OpenFile(string filePath) {
            // The previous writer and stream are closed before the new file replaces them, so only
            // one file handle is held at a time.
            writer?.Close();
            stream?.Close();

            // Append mode keeps lines already in an existing file, and ReadWrite sharing lets
            // other processes read or write the file while it is open.
            stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            writer = new StreamWriter(stream);
            // AutoFlush pushes every line to disk at once, so lines written before a crash are
            // already in the file.
            writer.AutoFlush = true;

            printedLinesInFile = 0;

            // Raised for the first file and for every rolled file, after the new writer is ready.
            LogFileCreated?.Invoke(this, filePath);
        }

        private void OpenNewLogFile() {
            fileIdx += 1;
            string newFilePath = filePathWithoutExtension + "_" + fileIdx + fileExtension;
            OpenFile(newFilePath);
        }
    }
}
