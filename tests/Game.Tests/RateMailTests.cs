/*
 * Runs a local SMTP server with STARTTLS on a self-signed localhost certificate, then plays the
 * rate pop-up through its later, like, dislike and offline paths. The constructor creates and
 * trusts the certificate and picks a free loopback port. It then starts the server with login
 * required, points PopRateManager's static mail host and port at it and puts the rate pop-up
 * prefab in pop-up slot 23. Dispose stops the server and undoes each of those changes. Mails reach
 * the Inbox store on the server's side, and the test polls it while LevelEnds simulates level
 * ends.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Job 16: the rate pop-up after enough level ends, the store page, and the feedback mail (to a local SMTP stand-in:
    // the SmtpServer package with STARTTLS on a localhost certificate that this test run trusts; it takes the mail only after
    // a login with the password that the host's setting FEEDBACK_MAIL_PASSWORD holds).
    public class RateMailTests : GameTest, IDisposable
    {
        /// <summary>
        /// A message store that keeps each received message as its full UTF-8 text, headers
        /// included.
        /// </summary>
        class Inbox : MessageStore
        {
            public readonly List<string> messages = new List<string>();

            public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
                ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
            {
                // The server saves while the test reads the list, so each add is made under a
                // lock.
                lock (messages) messages.Add(Encoding.UTF8.GetString(buffer.ToArray()));
                return Task.FromResult(SmtpResponse.Ok);
            }
        }

        readonly Inbox inbox = new Inbox();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        /// <summary>
        /// The public copy that goes into the user's root store, kept so Dispose removes that same
        /// certificate.
        /// </summary>
        readonly X509Certificate2 trusted;
        readonly GameObject prefab;

        public RateMailTests()
        {
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // Round-tripped through a PFX export so the server's copy carries its private key in a
            // loadable form.
            X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
            trusted = X509CertificateLoader.LoadCertificate(made.RawData);
            using (X509Store roots = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                roots.Open(OpenFlags.ReadWrite);
                roots.Add(trusted);
            }

            // Binding port 0 lets the OS pick a free loopback port, which is released again for
            // the server to take.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ISmtpServerOptions options = new SmtpServerOptionsBuilder().ServerName("localhost")
                .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).Certificate(certificate).AuthenticationRequired()).Build();
            SmtpServer.ComponentModel.ServiceProvider services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(inbox);
            // Login succeeds only for one fixed user and password; the same password is put into
            // FEEDBACK_MAIL_PASSWORD for the game to send with.
            services.Add(new DelegatingUserAuthenticator((user, password) => user == "feedback@mail.example" && password == "password of the host"));
            Environment.SetEnvironmentVariable("FEEDBACK_MAIL_PASSWORD", "password of the host");
            // The server is started without being awaited and runs until Dispose cancels stop.
            _ = new SmtpServer.SmtpServer(options, services).StartAsync(stop.Token);
            PopRateManager.mailHost = "localhost";
            PopRateManager.mailPort = port;

            // the rate pop-up prefab (LobbyManager.popUp[23]): a canvas holding the pop with its three panels and the feedback text
            prefab = Make("PopRateCanvas", typeof(Canvas));
            GameObject pop = Child(prefab, "PopRate", typeof(PopRateManager));
            PopRateManager rate = pop.GetComponent<PopRateManager>();
            rate.panelAll = new Image[3];
            for (int i = 0; i < 3; i++) rate.panelAll[i] = Child(pop, "Panel" + i, typeof(Image)).GetComponent<Image>();
            // Only the first panel starts active; the like and dislike buttons show panel 1 or
            // panel 2.
            rate.panelAll[1].gameObject.SetActive(false);
            rate.panelAll[2].gameObject.SetActive(false);
            rate.textSubmit = Child(pop, "TextSubmit", typeof(Text)).GetComponent<Text>();
            Host.MakePrefab(prefab);
            LobbyManager.popUp = new Transform[31];
            LobbyManager.popUp[23] = prefab.transform;
            VarManager.bolTutorial = false;
        }

        /// <summary>
        /// Hides the base Dispose. The server is stopped and the certificate removed, then the mail
        /// settings and the variable are restored, and the base cleanup runs last.
        /// </summary>
        public new void Dispose()
        {
            stop.Cancel();
            using (X509Store roots = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                roots.Open(OpenFlags.ReadWrite);
                roots.Remove(trusted);
            }
            PopRateManager.mailHost = "smtp.gmail.com";
            PopRateManager.mailPort = 587;
            Environment.SetEnvironmentVariable("FEEDBACK_MAIL_PASSWORD", null);
            base.Dispose();
        }

        // the end-of-day pop-up closes after a level (EndDayManager counted it in intrariRate)
        static PopRateManager LevelEnds(int count)
        {
            // Sets the level-end count directly, runs 0.6 s for the pop-up to open, and returns
            // it, or null when none opened.
            VarManager.intrariRate = count;
            LobbyManager.ShowInterstitial();
            Host.Run(0.6f);
            return UnityEngine.Object.FindObjectOfType<PopRateManager>();
        }

        [Fact]
        public void RatePopUpLikeRateDislikeFeedbackAndLater()
        {
            Assert.True(VarManager.bolRate);
            // Two level ends are too few, while three open the pop-up.
            Assert.Null(LevelEnds(2));

            // closed without choosing: asked again after more level ends
            PopRateManager rate = LevelEnds(3);
            Assert.NotNull(rate);
            // Button 0 closes without a choice; after a reload, bolRate is still on and the
            // counter is back at 0.
            rate.triggerMenuBehaviorOther(0);
            Host.Run(0.6f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<PopRateManager>());
            SaveLoadManager.Load();
            Assert.True(VarManager.bolRate);
            Assert.Equal(0, VarManager.intrariRate);

            // like: the send button does nothing there; rate opens the store page and stops asking
            rate = LevelEnds(3);
            rate.triggerMenuBehaviorOther(1);
            Assert.True(rate.panelAll[1].gameObject.activeSelf);
            // Send on the like panel sends no mail and keeps asking.
            rate.triggerMenuBehaviorOther(4);
            Assert.True(VarManager.bolRate);
            Assert.Empty(inbox.messages);
            // Button 3 opens the store page once and turns asking off, so even five level ends
            // later no pop-up appears.
            rate.triggerMenuBehaviorOther(3);
            Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.quasania.cookingurbanfood" }, Application.openedUrls);
            SaveLoadManager.Load();
            Assert.False(VarManager.bolRate);
            Assert.Null(LevelEnds(5));

            // another player dislikes and sends feedback: one mail, the typed text its body
            VarManager.bolRate = true;
            rate = LevelEnds(3);
            rate.triggerMenuBehaviorOther(2);
            rate.textSubmit.text = "Too few levels on the island";
            rate.triggerMenuBehaviorOther(4);
            Assert.False(VarManager.bolRate);
            // Polls up to 500 × 20 ms, ten seconds in all, because the mail leaves in the
            // background.
            for (int i = 0; i < 500 && inbox.messages.Count == 0; i++) Thread.Sleep(20);   // sent in the background
            string mail = Assert.Single(inbox.messages);
            Assert.Contains("Subject: Feedback Cooking Urban Food", mail);
            // The body follows the first blank line that ends the headers, and once trimmed it
            // must be exactly the typed text.
            Assert.Equal("Too few levels on the island", mail.Substring(mail.IndexOf("\r\n\r\n")).Trim());

            // no network: the feedback button still closes the pop-up (the failed send is only logged)
            Host.Run(0.6f);
            VarManager.bolRate = true;
            rate = LevelEnds(3);
            rate.triggerMenuBehaviorOther(2);
            // Pointing the mail at port 1 makes the send fail, yet the button must still close the
            // pop-up.
            PopRateManager.mailPort = 1;
            rate.triggerMenuBehaviorOther(4);
            Host.Run(0.6f);
            Assert.Null(UnityEngine.Object.FindObjectOfType<PopRateManager>());
            AssertNoErrors();
        }
    }
}
