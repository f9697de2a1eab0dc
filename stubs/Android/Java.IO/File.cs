// Stand-in of Java.IO (Mono.Android): files, streams and I/O exceptions over System.IO.
using System.IO;

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        /// <summary>
        /// A rooted name replaces the directory here, as Path.Combine does, while Java joins the
        /// two.
        /// </summary>
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }

        public string Path { get; }
        /// <summary>
        /// GetFullPath resolves ".." segments, which Java's getAbsolutePath leaves in place.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool Mkdirs()
        {
            if (Exists()) return false;
            // A failure throws here, whereas Java's mkdirs answers false.
            Directory.CreateDirectory(Path);
            return true;
        }
        public override string ToString() => Path;
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer);
        public virtual void Close() { }
    }

    public class FileOutputStream : OutputStream
    {
        readonly FileStream stream;
        public FileOutputStream(File file)
        {
            try { stream = new FileStream(file.Path, FileMode.Create); }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException) { throw new FileNotFoundException(e.Message); }
        }
        public override void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public override void Close() => stream.Dispose();
    }

    public abstract class Reader : Java.Lang.Object
    {
        public abstract int Read(char[] buffer);
    }

    public class InputStreamReader : Reader
    {
        readonly StreamReader reader;
        public InputStreamReader(Stream stream) { reader = new StreamReader(stream); }
        // -1 at the end of the stream, as Java's readers answer.
        public override int Read(char[] buffer)
        {
            int n = reader.Read(buffer, 0, buffer.Length);
            return n == 0 && buffer.Length > 0 ? -1 : n;
        }
    }
}
