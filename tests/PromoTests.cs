/*
 * End-to-end tests of the promo flow over HTTP: one server from PromoServer.Program runs on a
 * loopback port for the whole class, reading a promos.json in a temp folder. The constructor
 * resets that file, the saved cache and the last request time before each test. Program.StartPromo
 * drives the service and returns its container; tests then read the cache through PromoSaveLoad,
 * panel fields through Program.GetField, and log lines through Capture. ServeOnce and an unbound
 * port supply the failure answers that the main server lacks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CrossPromo;
using Example;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Against the promo server stand-in on a free loopback port, serving a copy of its promos file.
/// </summary>
public sealed class PromoTests
{
    /// <summary>
    /// Static initializers run in written order, so PromosFile is set before StartServer reads its
    /// folder; both run once, so all tests share one server.
    /// </summary>
    private static readonly string PromosFile = Path.Combine(Directory.CreateTempSubdirectory().FullName, "promos.json");
    private static readonly string BaseUrl = StartServer();
    private static readonly byte[] Png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "promo.png"));

    private readonly PromoSaveLoad _saveLoad = new PromoSaveLoad();

    public PromoTests()
    {
        // xUnit builds a new instance per test, so this restores the file that the second test
        // overwrites with an empty list.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "promos.json"), PromosFile, true);
        _saveLoad.ClearPromoData();
        // Zero ticks let a request go out; the third test instead saves the current ticks to stay
        // inside its delay.
        _saveLoad.SaveLastRequestTicks(0);
    }

    [Fact]
    public void TheFirstStartCachesThePromoAndTheNextShowsItAndCountsItsClick()
    {
        // With no cache, the first start shows nothing yet stores promo 1 and its image.
        Assert.Equal(0, Program.StartPromo(BaseUrl).childCount);
        var cached = _saveLoad.LoadPromoData();
        Assert.Equal(1, cached.PromoId);
        Assert.Equal(Png, cached.ImageData);

        var container = Program.StartPromo(BaseUrl);
        var panel = container.GetChild(0).GetComponent<PromoPanel>();
        Assert.Equal("Try our other game!", Program.GetField<TextMeshProUGUI>(panel, "promoText").text);
        Assert.Equal("Play now", Program.GetField<TextMeshProUGUI>(panel, "buttonText").text);
        Assert.Equal(64, Program.GetField<Image>(panel, "promoImage").sprite.rect.width);
        Assert.Equal(32, Program.GetField<Image>(panel, "promoImage").sprite.rect.height);

        // Invoking onClick runs the panel's handlers; the output shows the click counted and the
        // link opened.
        var output = Capture(() => Program.GetField<Button>(panel, "promoButton").onClick.Invoke());
        Assert.Contains("Click on promo 1 from", output);
        Assert.Contains("OpenURL: https://store.example/other-game", output);
    }

    [Fact]
    public void TheCacheIsKeptOnlyWhileTheServerSaysItIsCurrent()
    {
        // Promo 1 in English is still current, so the cache stays and keeps its seeded text
        // instead of the server's.
        SaveCachedPromo(1, SystemLanguage.English, Png, "link");
        Program.StartPromo(BaseUrl);
        Assert.Equal("Cached text", _saveLoad.LoadPromoData().PromoText);

        // Each URL below must drop the cache: no promos, a 500 status, a port nobody listens on,
        // and a 200 whose ImageDataSize is one more than the bytes sent.
        File.WriteAllText(PromosFile, "[]");
        var mismatchedSize = JsonConvert.SerializeObject(new PromoResponse { ImageData = Png, ImageDataSize = Png.Length + 1, PromoId = 2 });
        string[] clearingUrls = { BaseUrl, ServeOnce(500, "{}"), $"http://127.0.0.1:{FreePort()}/api/promo/", ServeOnce(200, mismatchedSize) };
        foreach (var url in clearingUrls)
        {
            // Reseeded, as each pass clears it.
            SaveCachedPromo(1, SystemLanguage.English, Png, "link");
            Program.StartPromo(url);
            Assert.Null(_saveLoad.LoadPromoData());
        }
    }

    [Fact]
    public void BeforeTheDelayNoRequestIsSentAndABadCacheIsDroppedUnshown()
    {
        var settings = new CrossPromoSettings
        {
            ConnectionSettings = new PromoConnectionSettings { BaseUrl = BaseUrl },
            TestSettings = new PromoTestSettings { TestCheckPromoDelayInTicks = TimeSpan.FromDays(1).Ticks },
        };
        // A request made now, with a one-day delay, keeps Init from contacting the server.
        _saveLoad.SaveLastRequestTicks(DateTime.Now.Ticks);
        var container = new GameObject("PromoContainer").AddComponent<RectTransform>();

        // A request would have cached the server's promo.
        SaveCachedPromo(1, SystemLanguage.French, Png, "link");
        // Cached for French but asked for English, so the cache is deleted and no panel is added.
        new PromoService(settings, Program.BuildPromoPanelPrefab(), container).Init(SystemLanguage.English, GamePlatform.UnityEditor);
        Assert.Null(_saveLoad.LoadPromoData());
        Assert.Equal(0, container.childCount);

        // Right language, but bytes that are not an image: the cache is dropped too, still
        // unshown.
        SaveCachedPromo(1, SystemLanguage.English, Encoding.UTF8.GetBytes("not an image"), "link");
        new PromoService(settings, Program.BuildPromoPanelPrefab(), container).Init(SystemLanguage.English, GamePlatform.UnityEditor);
        Assert.Null(_saveLoad.LoadPromoData());
        Assert.Equal(0, container.childCount);
    }

    [Fact]
    public void AClickWithNoLinkIsLoggedAndStillCounted()
    {
        SaveCachedPromo(1, SystemLanguage.English, Png, "");
        // The image button is clicked here, so it also counts the click and follows the link.
        var panel = Program.StartPromo(BaseUrl).GetChild(0).GetComponent<PromoPanel>();

        var output = Capture(() => Program.GetField<Button>(panel, "promoImageButton").onClick.Invoke());

        Assert.Contains("Click on promo 1 from", output);
        Assert.Contains("Link is null or empty", output);
        Assert.DoesNotContain("OpenURL", output);
    }

    [Theory]
    [InlineData(PromoDebugLevel.None, false, false)]
    [InlineData(PromoDebugLevel.Error, true, false)]
    [InlineData(PromoDebugLevel.Warning, true, true)]
    public void PromoDebugLogsWhatItsLevelLets(PromoDebugLevel level, bool errorLogged, bool warningLogged)
    {
        // None lets nothing through, Error only errors, Warning both errors and warnings.
        PromoDebug.DebugLevel = level;

        var output = Capture(() =>
        {
            PromoDebug.LogError("an error");
            PromoDebug.LogWarning("a warning");
        });

        Assert.Equal(errorLogged, output.Contains("an error"));
        Assert.Equal(warningLogged, output.Contains("a warning"));
    }

    private void SaveCachedPromo(int promoId, SystemLanguage language, byte[] imageData, string link)
    {
        // The fixed text lets the second test tell a kept cache from one replaced by the server's
        // promo.
        _saveLoad.SavePromoData(new PromoData
        {
            ImageData = imageData,
            PromoId = promoId,
            PromoText = "Cached text",
            ButtonText = "Cached button",
            PromoLink = link,
            RequestLanguage = language,
        });
    }

    private static string Capture(Action action)
    {
        // Console.Out is process-wide; the finally block restores the original writer even if the
        // action throws.
        var original = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    private static int FreePort()
    {
        // Port 0 makes the system pick a free port; stopping at once leaves it for the caller to
        // bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static string StartServer()
    {
        // Puts the image beside the promos file in the temp folder.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "promo.png"), Path.Combine(Path.GetDirectoryName(PromosFile), "promo.png"));
        int port = FreePort();
        PromoServer.Program.Start(port, PromosFile);
        return $"http://127.0.0.1:{port}/api/promo/";
    }

    /// <summary>
    /// A server that gives one answer, for the answers the stand-in never gives.
    /// </summary>
    private static string ServeOnce(int statusCode, string json)
    {
        int port = FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // The task answers only the first request, then closes the listener; the root prefix also
        // covers the returned /api/promo/ path.
        Task.Run(() =>
        {
            var context = listener.GetContext();
            context.Response.StatusCode = statusCode;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(json));
            context.Response.Close();
            listener.Close();
        });
        return $"http://127.0.0.1:{port}/api/promo/";
    }
}
