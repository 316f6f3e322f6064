/*
 * Builds an F# async workflow that downloads a URL through a shared HttpClient and writes the
 * response body to a file. When the workflow runs, DownloadContent awaits the response stream.
 * ReadIntoDestination then holds that stream in a Using block, OpenDestinationFile creates the
 * file in a nested Using, and CopyIntoFileStream copies the bytes, so both streams are disposed
 * when the copy ends. The other helpers convert a Task into an Async and run a function while
 * discarding its exceptions.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.Operators;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Control.FSharpAsync;
using Android.Graphics;

public static partial class Helpers
{
    public static FSharpFunc<Task, FSharpAsync<Unit>> AwaitTaskVoid =>
        ImageCallbacks.HttpBridge.TaskToAsync;

    public static HttpClient SharedClient =>
        ImageCallbacks.HttpBridge.Client;

    /// <summary>
    /// Delay defers all work until the returned workflow is started, so each run makes a new
    /// request and recreates the file.
    /// </summary>
    public static FSharpAsync<Unit> download(Uri url, String destination) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DownloadContent(url, destination));

    internal sealed class TaskToAsyncAdapter : FSharpFunc<Task, FSharpAsync<Unit>>
    {
        internal TaskToAsyncAdapter()
        {
        }

        /// <summary>
        /// The null timeout is F# None, so the wait has no time limit. The bool completion result
        /// is discarded to give Async of unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Task x) =>
            FSharpAsync.Ignore<bool>(FSharpAsync.AwaitIAsyncResult(x, null));
    }

    internal sealed class SafeAction
    {
        public FSharpFunc<Unit, Unit> action;

        public SafeAction(FSharpFunc<Unit, Unit> action)
        {
            this.action = action;
        }

        /// <summary>
        /// Any exception thrown by the action is caught and dropped, so callers never see a
        /// failure.
        /// </summary>
        internal void Invoke()
        {
            try
            {
                action.Invoke(null);
            }
            catch (Exception)
            {
            }
        }
    }

    internal sealed class CopyIntoFileStream : FSharpFunc<FileStream, FSharpAsync<Unit>>
    {
        public Stream source;

        internal CopyIntoFileStream(Stream source)
        {
            this.source = source;
        }

        public override FSharpAsync<Unit> Invoke(FileStream file)
        {
            // The copy is synchronous and blocks the thread running the workflow until the whole
            // body is written.
            source.CopyTo(file);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class OpenDestinationFile : FSharpFunc<Stream, FSharpAsync<Unit>>
    {
        public string destination;

        internal OpenDestinationFile(string destination)
        {
            this.destination = destination;
        }

        /// <summary>
        /// File.Create overwrites any existing file. Using disposes the FileStream after the copy,
        /// even if the copy throws.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Stream source) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Using<FileStream, Unit>(
                File.Create(destination), new CopyIntoFileStream(source));
    }

    internal sealed class ReadIntoDestination : FSharpFunc<Stream, FSharpAsync<Unit>>
    {
        public string destination;

        internal ReadIntoDestination(string destination)
        {
            this.destination = destination;
        }

        /// <summary>
        /// The response stream is disposed only after the file step finishes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Stream _arg1) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Stream, Unit>(
                _arg1, new OpenDestinationFile(destination));
    }

    internal sealed class DownloadContent : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Uri url;
        public string destination;

        internal DownloadContent(Uri url, string destination)
        {
            this.url = url;
            this.destination = destination;
        }

        /// <summary>
        /// Bind passes the awaited response stream on to the file-writing step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Stream, Unit>(
                FSharpAsync.AwaitTask(SharedClient.GetStreamAsync(url)),
                new ReadIntoDestination(destination));
    }
}
