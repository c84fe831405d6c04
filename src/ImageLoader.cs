using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using BradaVan.IO;
using BradaVan.Net;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop
{

	/// <summary>
	/// Represents an image loader that caches the output image in a separate resource directory
	/// </summary>
	public class ImageLoader : IDisposable
	{
		/// <summary>
		/// The timer applies one queued image every 10 ms and stops after 500 ms with an empty
		/// queue.
		/// </summary>
		private const int UiLoadingInterval = 10;
		private const int TimerKeepAliveTime = 500;

		private readonly ResourceManager resourceManager;
		private readonly System.Net.Http.HttpClient client;

		/// <returns>An image tp load any time a new image fails to load</returns>
		protected virtual ResourcePath? FallbackImg => null;
		/// <returns>The name of the cache resource path</returns>
		protected virtual string? CacheName => null;
		/// <returns>The cache directory on disk</returns>
		protected virtual string? CacheDir => null;
		/// <returns>The name of the resource provider for the cache directory</returns>
		protected virtual string? CacheProvider => null;
		/// <returns>The cache lifetime before it needs refreshed from the internet (or else uses the existing one)</returns>
		protected virtual TimeSpan CacheLifeSpan => TimeSpan.FromMinutes(30);
		/// <summary>
		/// Caching needs all three values; if any is null downloads are not written to disk.
		/// </summary>
		private bool CacheAvailable => CacheName != null && CacheDir != null && CacheProvider != null;

		/// <summary>
		/// Loaded streams are kept open as Bitmap sources and only disposed by DisposeImage or
		/// Dispose; unnamed ones stay until Dispose.
		/// </summary>
		private readonly List<Stream> images = new List<Stream>();
		private readonly Dictionary<string, Stream> namedImages = new Dictionary<string, Stream>();
		private readonly Queue<(Avalonia.Controls.Image, Stream)> loadingQueue = new Queue<(Avalonia.Controls.Image, Stream)>();
		private readonly object threadLock = new object();
		private readonly DispatcherTimer timer;
		private int lastLoadTime;

		public ImageLoader(ResourceManager resourceManager)
		{
			this.resourceManager = resourceManager;
			client = new System.Net.Http.HttpClient();
			// Runs on the UI thread at render priority and starts stopped; RequestLoad starts it.
			timer = new DispatcherTimer(TimeSpan.FromMilliseconds(UiLoadingInterval), DispatcherPriority.Render, LoadQueue);
		}

		/// <summary>
		/// Loads a stream from the specified resource path into the target.
		/// </summary>
		/// <param name="path">The path to load.</param>
		/// <param name="target">The <see cref="Avalonia.Controls.Image"/> to load the image in.</param>
		public void Load(Avalonia.Controls.Image target, ResourcePath path) => Load(null, target, path);

		/// <inheritdoc cref="Load(ResourcePath,Avalonia.Controls.Image)"/>
		/// <param name="name">
		/// The base name of the image. If it replaces an existing image, the old one shall be disposed.
		/// </param>
		/// <param name="target">The <see cref="Avalonia.Controls.Image"/> to load the image in.</param>
		public void Load(string? name, Avalonia.Controls.Image target, ResourcePath path)
		{
			LoadLocalImage(name, target, path);
		}

		/// <inheritdoc cref="Load(ResourcePath,Avalonia.Controls.Image)"/>
		public Task LoadAsync(Avalonia.Controls.Image target, ResourcePath path) => LoadAsync(null, target, path);

		/// <inheritdoc cref="Load(System.String,ResourcePath,Avalonia.Controls.Image)"/>
		public Task LoadAsync(string? name, Avalonia.Controls.Image target, ResourcePath path)
		{
			return NewTask.Run(() => LoadLocalImage(name, target, path));
		}

		/// <summary>
		/// Loads a stream from the specified url into the target. The cached version will automatically be used whenever
		/// it's not outdated and there's no need to redownload the image.
		/// </summary>
		/// <param name="name">
		/// The base name of the image. If it replaces an existing image, the old one shall be disposed.
		/// </param>
		/// <param name="target">The <see cref="Avalonia.Controls.Image"/> to load the image in.</param>
		/// <param name="path">The path to download from.</param>
		public Task LoadAsync(string? name, Avalonia.Controls.Image target, Uri path)
			=> LoadAsync(name, null, false, target, path);
		/// <param name="name">The base name of the image to set</param>
		/// <param name="imgName">
		/// The name of the image file. Used to determine where to cache the downloaded image.
		/// </param>
		/// <inheritdoc cref="LoadAsync(Avalonia.Controls.Image,System.Uri)" />
		public Task LoadAsync(string? name, string? imgName, Avalonia.Controls.Image target, Uri path)
			=> LoadAsync(name, imgName, false, target, new RemoteFile(path.ToString(), imgName, 0));
		/// <param name="name">The base name of the image to set</param>
		/// <param name="target">The <see cref="Avalonia.Controls.Image"/> to load the image in.</param>
		/// <param name="image">The image to download from.</param>
		/// <inheritdoc cref="LoadAsync(Avalonia.Controls.Image,System.Uri)" />
		public Task LoadAsync(string? name, Avalonia.Controls.Image target, IRemoteFile image)
			=> LoadAsync(name, null, false, target, image);
		/// <inheritdoc cref="LoadAsync(string,string?,Avalonia.Controls.Image,BradaVan.Net.IRemoteFile)" />
		public Task LoadAsync(string? name, string? imgName, Avalonia.Controls.Image target, IRemoteFile image)
			=> LoadAsync(name, imgName, false, target, image);

		/// <summary>
		/// Loads a stream from the specified url into the target. If the cached version exists, that one shall be used
		/// instead of downloading a new one.
		/// </summary>
		/// <param name="preferCached">
		/// Whether a cached version should be used when set to true and a cached version exists.
		/// </param>
		/// <inheritdoc cref="LoadAsync(string,Avalonia.Controls.Image,System.Uri)" />
		public Task LoadAsync(string? name, bool preferCached, Avalonia.Controls.Image target, Uri path)
			=> LoadAsync(name, null, preferCached, target, path);
		/// <inheritdoc cref="LoadAsync(string,string?,Avalonia.Controls.Image,System.Uri)"/>
		/// <inheritdoc cref="LoadAsync(string,bool,Avalonia.Controls.Image,System.Uri)"/>
		public Task LoadAsync(string? name, string? imgName, bool preferCached, Avalonia.Controls.Image target, Uri path)
			=> LoadAsync(name, imgName, preferCached, target, new RemoteFile(path.ToString(), imgName, 0));
		/// <inheritdoc cref="LoadAsync(string,bool,Avalonia.Controls.Image,System.Uri)"/>
		public Task LoadAsync(string? name, bool preferCached, Avalonia.Controls.Image target, IRemoteFile image)
			=> LoadAsync(name, null, preferCached, target, image);
		/// <inheritdoc cref="LoadAsync(string,string?,bool,Avalonia.Controls.Image,System.Uri)"/>
		public Task LoadAsync(string? name, string? imgName, bool preferCached, Avalonia.Controls.Image target, IRemoteFile image)
		{
			return NewTask.Run(() => LoadNetImage(name, imgName, preferCached, target, image));
		}

		/// <summary>
		/// Disposes an image who's name was marked.
		/// </summary>
		/// <param name="name">The name to dispose.</param>
		public void DisposeImage(string name)
		{
			lock (threadLock)
			{
				// Unknown names are ignored.
				if (namedImages.ContainsKey(name))
				{
					namedImages[name].Dispose();
					namedImages.Remove(name);
				}
			}
		}

		protected virtual Stream ProcessImage(Stream imageStream, bool isRemote)
			=> IOUtil.LoadInMemory(imageStream);
		
		private void LoadLocalImage(string? name, Avalonia.Controls.Image target,
			ResourcePath path)
		{
			// The previous image under this name is disposed before loading a new one.
			if (name != null)
				DisposeImage(name);
			if (resourceManager.TryGetResourceStream(path, out var file))
			{
				using (file)
				{
					var memFile = ProcessImage(file, false);

					lock (threadLock)
					{
						if (name != null)
							namedImages.Add(name, memFile);
						else images.Add(memFile);
					}
					RequestLoad(target, memFile);
				}
			}
			else if (FallbackImg != null && FallbackImg != path)
			{
				LoadLocalImage(name, target, FallbackImg);
			}
		}

		private void LoadNetImage(string? name, string? imgName, bool preferCached, Avalonia.Controls.Image target,
			IRemoteFile image)
		{
			if (name != null)
				DisposeImage(name);
			// Without an imgName the image is never cached and is always downloaded.
			var localPath = imgName != null && CacheAvailable ? Path.Combine(CacheDir!, imgName) : null;
			// A cached or fallback image is shown at once so the target is not blank during the
			// download.
			if (localPath != null && File.Exists(localPath))
			{
				LoadLocalImage(name, target, new ResourcePath(CacheProvider!, Path.Combine(CacheName!, imgName!)));
			} else if (FallbackImg != null)
			{
				LoadLocalImage(name, target, FallbackImg);
			}

			//download if cache doesn't exist or is out of date and caching is available
			if (localPath == null || !File.Exists(localPath) ||
			    (!preferCached && DateTime.Now - File.GetLastWriteTime(localPath) > CacheLifeSpan))
			{
				try
				{
					// Blocks this worker thread on the request; callers run it through
					// NewTask.Run.
					using (var response = client.GetAsync(image.Url).Result)
					{
						if (response.StatusCode == System.Net.HttpStatusCode.OK)
						{
							using (var stream = image.GetDataStream(response.Content.ReadAsStream()))
							{
								var memFile = ProcessImage(stream, true);

								if (localPath != null)
								{
									IOUtil.WriteToFile(memFile, localPath);
									// Rewound after writing so the Bitmap reads from the start.
									memFile.Position = 0;
								}

								// Disposes the cached or fallback image shown above before storing
								// the downloaded one under the same name.
								if (name != null)
									DisposeImage(name);
								lock (threadLock)
								{
									if (name != null)
										namedImages.Add(name, memFile);
									else images.Add(memFile);
								}
								RequestLoad(target, memFile);
							}
						}
					}
				}
				catch
				{
					//ignored
				}
			}
		}

		private void RequestLoad(Avalonia.Controls.Image target, Stream stream)
		{
			// Loads from other threads are queued and the timer applies them on the UI thread.
			if (!target.CheckAccess())
			{
				lock (threadLock)
				{
					loadingQueue.Enqueue((target, stream));
				}

				// IsEnabled is read off the UI thread; if the timer is already running it stays
				// on.
				if (!timer.IsEnabled)
					Dispatcher.UIThread.InvokeAsync(timer.Start, DispatcherPriority.Normal);
				return;
			}
			LoadInto(target, stream);
		}

		private void LoadQueue(object? sender, EventArgs e)
		{
			lock (threadLock)
			{
				if (loadingQueue.Count > 0)
				{
					var (target, stream) = loadingQueue.Dequeue();
					LoadInto(target, stream);
					// Records the time of the last load so the timer stops only after a quiet
					// period.
					lastLoadTime = Environment.TickCount;
				}
				else if (Environment.TickCount - lastLoadTime > TimerKeepAliveTime)
				{
					timer.Stop();
				}
			}
		}

		private void LoadInto(Avalonia.Controls.Image target, Stream stream)
		{
			try
			{
				target.Source = new Bitmap(stream);
			}
			catch (Exception e) {
				// A bad image is logged and skipped and the target keeps its previous source.
				Log.Warn($"Unable to load image: {e}");
			}
		}

		public void Dispose()
		{
			client.Dispose();
			// Queued items are dropped without loading; their streams are disposed below.
			loadingQueue.Clear();
			foreach (var image in images)
			{
				image.Dispose();
			}
			images.Clear();
			foreach (var image in namedImages.Values)
			{
				image.Dispose();
			}
			namedImages.Clear();
			GC.SuppressFinalize(this);
		}
	}

}
