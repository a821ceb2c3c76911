/*
 * Checks FileLogger's file handling: with a line limit it fills each file up to that many lines
 * and then continues in numbered siblings, raising LogFileCreated for every file it opens, and
 * Open appends to a file that already exists.
 */
using QuareFen.Logging;

namespace QuareFen.Logging.Tests;

public class FileLoggerTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own temporary folder,
    /// which Dispose deletes with its contents.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("quarefen-").FullName;

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void RollsToNumberedFilesAtTheLineLimit()
    {
        var created = new List<string>();
        // A limit of 2 with five lines gives files of 2, 2 and 1 lines: app.txt, then app_1.txt
        // and app_2.txt, with the index placed before the extension.
        var fileLogger = new FileLogger(2);
        fileLogger.LogFileCreated += (sender, filePath) => created.Add(filePath);
        fileLogger.Open(Path.Combine(dir, "app.txt"));
        LoggerDelegate write = fileLogger.WriteLine;
        for (int i = 1; i <= 5; i++)
        {
            write("line " + i);
        }

        Assert.Equal(new[] { "app.txt", "app_1.txt", "app_2.txt" }, created.Select(Path.GetFileName));
        Assert.Equal(new[] { "line 1", "line 2" }, File.ReadAllLines(Path.Combine(dir, "app.txt")));
        Assert.Equal(new[] { "line 3", "line 4" }, File.ReadAllLines(Path.Combine(dir, "app_1.txt")));
        Assert.Equal(new[] { "line 5" }, File.ReadAllLines(Path.Combine(dir, "app_2.txt")));
    }

    [Fact]
    public void AppendsToAnExistingFile()
    {
        string path = Path.Combine(dir, "app.txt");
        File.WriteAllLines(path, new[] { "old" });
        var fileLogger = new FileLogger(10);
        fileLogger.Open(path);
        fileLogger.WriteLine("new");

        Assert.Equal(new[] { "old", "new" }, File.ReadAllLines(path));
    }
}
