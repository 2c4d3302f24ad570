using System.Collections.Concurrent;
using System.Diagnostics;
using NorrivioXsb.Tests;
using Norrivio.Xsb.Utils;
using Xunit;

namespace dravatro.Tests;

/// <summary>
/// Starts the built program under the Electron host stand-in (stubs/electron-host), as its users
/// start it, and gives the tests an HTTP client on the port the host prints.
/// </summary>
public sealed class HostFixture : IDisposable
{
    public static readonly string Root = FindRoot();
    public readonly string Dir = Directory.CreateTempSubdirectory("dravatro-tests").FullName;
    public readonly ConcurrentQueue<string> Lines = new();
    public readonly HttpClient Http;
    public readonly string InputFile;
    private readonly Process _host;

    public HostFixture()
    {
        // The package file's entry names are in code page 866, as in the program's Main.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        // A package given with --filename, as the desktop passes it when a file is opened.
        InputFile = Path.Combine(Dir, "input.xsb");
        XsbUtils.SaveZipPackageToFile(InputFile, "1.5", "test", TestPackage.Full());

        var configuration = AppContext.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
        var app = Environment.GetEnvironmentVariable("DRAVATRO_APP") ?? Path.Combine(Root, "dravatro", "bin", configuration, "net10.0");
        var start = new ProcessStartInfo("node")
        {
            RedirectStandardOutput = true, RedirectStandardInput = true, RedirectStandardError = true,
            WorkingDirectory = Root,
        };
        foreach (var arg in new[] { Path.Combine(Root, "stubs", "electron-host", "main.js"), "--app=" + app, "--filename=" + InputFile })
            start.ArgumentList.Add(arg);
        start.Environment["XDG_OPEN_LOG"] = Path.Combine(Dir, "xdg-open.log");
        _host = Process.Start(start)!;
        var ready = new TaskCompletionSource<string>();
        _host.OutputDataReceived += (_, e) => OnLine(e.Data, ready);
        _host.ErrorDataReceived += (_, e) => OnLine(e.Data, ready);
        _host.BeginOutputReadLine();
        _host.BeginErrorReadLine();
        if (!ready.Task.Wait(TimeSpan.FromSeconds(90)))
            throw new TimeoutException("host not ready:\n" + string.Join("\n", Lines));
        Http = new HttpClient { BaseAddress = new Uri($"http://localhost:{ready.Task.Result}/"), Timeout = TimeSpan.FromSeconds(120) };
    }

    private string _webPort;

    private void OnLine(string line, TaskCompletionSource<string> ready)
    {
        if (line == null) return;
        Lines.Enqueue(line);
        if (line.StartsWith("WEBPORT ")) _webPort = line[8..].Trim();
        // The window's page answered: the program is started and its start-up calls were made.
        if (line.StartsWith("READY ")) ready.TrySetResult(_webPort);
        if (line.StartsWith("EXIT ")) ready.TrySetException(new Exception("host exited:\n" + string.Join("\n", Lines)));
    }

    /// <summary>Sends a line to the host's standard input: an IPC message to the program.</summary>
    public void SendIpc(string line) => _host.StandardInput.WriteLine(line);

    /// <summary>Waits until the host printed a line that contains text.</summary>
    public bool WaitForLine(string text, int seconds = 20)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < until)
        {
            if (Lines.Any(l => l.Contains(text))) return true;
            Thread.Sleep(100);
        }
        return false;
    }

    public void Dispose()
    {
        Http?.Dispose();
        if (!_host.HasExited)
        {
            // SIGTERM: the host stops the back end, then itself.
            Process.Start("kill", ["-TERM", _host.Id.ToString()])!.WaitForExit();
            if (!_host.WaitForExit(30000)) _host.Kill(true);
        }
    }

    private static string FindRoot()
    {
        // The test output lies in the checkout, unless it was built elsewhere: then the working folder does.
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "dravatro.sln"))) return dir.FullName;
        throw new DirectoryNotFoundException("dravatro.sln");
    }
}

[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<HostFixture>
{
}
