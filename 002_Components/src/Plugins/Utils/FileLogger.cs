using System;
using System.IO;
using Nornerio.Bamboo.Debug;

namespace Plugins.Utils
{
    /// <summary>A log written to a file, line by line, with the time of each line when WithTime is set.</summary>
    public class FileLogger : ILogger, IDisposable
    {
        private readonly StreamWriter _writer;

        public bool WithTime { get; set; }

        /// <summary>Writes each line through to the file at once.</summary>
        public bool AutoFlush { get => _writer.AutoFlush; set => _writer.AutoFlush = value; }

        public FileLogger(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            _writer = new StreamWriter(path, true);
        }

        public void Log(string message) => _writer.WriteLine(WithTime ? $"{DateTime.Now:HH:mm:ss.fff} {message}" : message);

        public void Dispose() => _writer.Dispose();
    }
}
