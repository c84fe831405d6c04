/*
 * Tests an ImageLoader subclass whose resources come from a "files" provider that reads from a
 * per-test temporary directory. That subclass also caches under root/cache and falls back to
 * root/fallback.png. The first test loads local images and checks three things: a named load
 * replaces the earlier one, the earlier processed stream is closed, and a missing file shows the
 * fallback. The second test serves a PNG from a local HttpListener and counts requests. It shows
 * that a download is written to the cache, that a later load reuses the cached file, and that an
 * expired cached file is refetched only when it is not preferred.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using BradaVan.IO;
using Xunit;

namespace BradaVan.Desktop.Tests;

public class ImageLoaderTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own directory, and Dispose
    /// deletes it recursively.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("imageloader").FullName;

    public void Dispose() => Directory.Delete(root, true);

    /// <summary>
    /// A loader with its cache under root/cache and root/fallback.png as fallback.
    /// </summary>
    private class TestLoader : ImageLoader
    {
        private readonly string root;
        /// <summary>
        /// Every stream returned by ProcessImage is kept here, so a test can check afterwards
        /// whether the loader closed it.
        /// </summary>
        public readonly List<Stream> Processed = new();
        /// <summary>
        /// This field is public and mutable so a test can expire cached files partway through;
        /// CacheLifeSpan reads it on every access.
        /// </summary>
        public TimeSpan LifeSpan = TimeSpan.FromMinutes(30);

        public TestLoader(string root) : base(Manager(root)) => this.root = root;

        private static ResourceManager Manager(string root)
        {
            var manager = new ResourceManager();
            // The provider resolves a path relative to root and returns null when no such file
            // exists, which is the case the missing-image load exercises.
            manager.AddProvider("files", path =>
            {
                string file = Path.Combine(root, path);
                return File.Exists(file) ? File.OpenRead(file) : null;
            });
            return manager;
        }

        protected override ResourcePath? FallbackImg => new("files", "fallback.png");
        protected override string? CacheName => "cache";
        protected override string? CacheDir => Path.Combine(root, "cache");
        protected override string? CacheProvider => "files";
        protected override TimeSpan CacheLifeSpan => LifeSpan;

        protected override Stream ProcessImage(Stream imageStream, bool isRemote)
        {
            var stream = base.ProcessImage(imageStream, isRemote);
            Processed.Add(stream);
            return stream;
        }
    }

    /// <summary>
    /// Builds a PNG one pixel high with the given width, so the width read back by Width shows
    /// which file ended up in an Image.
    /// </summary>
    private static byte[] Png(int width)
    {
        using var bitmap = new WriteableBitmap(new PixelSize(width, 1), new Vector(96, 96), PixelFormat.Bgra8888);
        using var stream = new MemoryStream();
        bitmap.Save(stream);
        return stream.ToArray();
    }

    private static int Width(Image image) => ((Bitmap)image.Source!).PixelSize.Width;

    [AvaloniaFact]
    public void LoadsLocalImagesReplacesNamedOnesAndFallsBack()
    {
        File.WriteAllBytes(Path.Combine(root, "a.png"), Png(3));
        File.WriteAllBytes(Path.Combine(root, "b.png"), Png(4));
        File.WriteAllBytes(Path.Combine(root, "fallback.png"), Png(5));
        using var loader = new TestLoader(root);
        var image = new Image();

        // Both loads use the name "logo", so the second one replaces the first, and after that the
        // stream processed for a.png is no longer readable.
        loader.Load("logo", image, new ResourcePath("files", "a.png"));
        Assert.Equal(3, Width(image));
        loader.Load("logo", image, new ResourcePath("files", "b.png"));
        Assert.Equal(4, Width(image));
        Assert.False(loader.Processed[0].CanRead);

        // The unnamed overload with an absent file ends with the 5-pixel-wide fallback image.
        loader.Load(image, new ResourcePath("files", "missing.png"));
        Assert.Equal(5, Width(image));
    }

    [AvaloniaFact]
    public async Task DownloadsIntoTheCacheAndThenUsesTheCachedFile()
    {
        // Binding to port 0 makes the OS choose a free port; the listener is stopped straight away
        // so that HttpListener can take the same port.
        var listenerSocket = new TcpListener(IPAddress.Loopback, 0);
        listenerSocket.Start();
        int port = ((IPEndPoint)listenerSocket.LocalEndpoint).Port;
        listenerSocket.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        int requests = 0;
        var png = Png(6);
        // The server loop runs in the background, answering every request with the same 6-pixel
        // PNG and counting requests, until the server stops listening.
        _ = Task.Run(async () =>
        {
            while (server.IsListening)
            {
                var context = await server.GetContextAsync();
                requests++;
                await context.Response.OutputStream.WriteAsync(png);
                context.Response.Close();
            }
        });
        using var loader = new TestLoader(root);
        var uri = new Uri($"http://127.0.0.1:{port}/photo.png");

        var first = new Image();
        await loader.LoadAsync("photo", "photo.png", first, uri);
        // The Source may still be unset when LoadAsync returns, so the test polls on the UI loop.
        Assert.True(TestApp.WaitFor(() => first.Source is not null));
        Assert.Equal(6, Width(first));
        // The second argument names the cache file, which is stored under root/cache.
        Assert.Equal(png, File.ReadAllBytes(Path.Combine(root, "cache", "photo.png")));

        var second = new Image();
        // The name differs but the cache file is the same, so the request count staying at 1 shows
        // the image came from the cache.
        await loader.LoadAsync("photo2", "photo.png", second, uri);
        Assert.True(TestApp.WaitFor(() => second.Source is not null));
        Assert.Equal(6, Width(second));
        Assert.Equal(1, requests);

        // An outdated cached file is used as it is only when it is preferred.
        loader.LifeSpan = TimeSpan.Zero;
        await loader.LoadAsync("photo3", "photo.png", true, new Image(), uri);
        Assert.Equal(1, requests);
        // With a zero lifespan and the cached file not preferred, the image is downloaded again.
        await loader.LoadAsync("photo4", "photo.png", false, new Image(), uri);
        Assert.Equal(2, requests);
    }
}
