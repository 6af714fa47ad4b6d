/*
 * Keeps one process-wide LicenseInfo that starts inactive, is refilled from the per-user store by
 * LoadLicense, and becomes active only when a server reply read by FromReply says so.
 * ActivateAsync, RegisterAsync, RefreshAsync and DeactivateAsync each post JSON through PostAsync
 * and hand the resulting record to Set, which swaps currentLicense and raises Changed. Only the
 * key and e-mail are written to license.json: before posting in ActivateAsync and after a reply in
 * RegisterAsync. The active state itself is never stored. RefreshAsync does nothing while no key
 * is held, so LoadLicense or KeyLocator must supply one first.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace App.Guard
{
    /// <summary>
    /// The licence gate. The key and e-mail are stored per user; a licence counts as active only
    /// after the licence server has confirmed it in this process. The server's address is the
    /// setting LORVENEX_LICENSE_URL.
    /// </summary>
    internal static class LicenseManager
    {
        /// <summary>
        /// The snapshot readers see; Set replaces the whole object instead of editing it, so a
        /// reference kept by a caller still shows the older values.
        /// </summary>
        internal sealed class LicenseInfo
        {
            public bool IsActive { get; set; }
            public string StatusMessage { get; set; }
            public DateTime? ExpiresAt { get; set; }
            public string LicenseKey { get; set; }
            public string Email { get; set; }
            public string Plan { get; set; }
            /// <summary>The licensed account as the server names it.</summary>
            public string Payload { get; set; }
            /// <summary>The server's trial mark for the licence.</summary>
            public string Signature { get; set; }
        }

        /// <summary>
        /// The shape of license.json: key and e-mail only, which is why every new process starts
        /// inactive.
        /// </summary>
        private sealed class StoredKey
        {
            public string LicenseKey { get; set; }
            public string Email { get; set; }
        }

        /// <summary>
        /// Starts as an inactive placeholder so readers have a non-null record before LoadLicense
        /// runs.
        /// </summary>
        internal static LicenseInfo currentLicense = new LicenseInfo { StatusMessage = "No licence." };
        /// <summary>
        /// Raised by Set after each replacement; LoadLicense assigns directly and does not raise
        /// it.
        /// </summary>
        internal static event Action Changed;

        /// <summary>
        /// One client shared by all requests; a request lasting over 20 seconds throws, and
        /// PostAsync reports it as unreachable.
        /// </summary>
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>
        /// Read again on every request; trailing slashes are trimmed and exactly one is added back,
        /// so values ending in no slash or in several slashes both end in one before the path is
        /// appended. A fixed local default is used when the setting is unset.
        /// </summary>
        private static string ServerUrl =>
            (Environment.GetEnvironmentVariable("LORVENEX_LICENSE_URL") ?? "http://localhost:8741/").TrimEnd('/') + "/";

        /// <summary>
        /// Lies in the folder given by UpdateChecker.Root; Store creates that folder when needed.
        /// </summary>
        private static string StoreFile => Path.Combine(UpdateChecker.Root, "license.json");

        /// <summary>
        /// Rounds partial days up and clamps at zero: 36 hours left gives Ceiling(1.5) = 2, a past
        /// date gives 0, and no date also gives 0.
        /// </summary>
        internal static int DaysLeft =>
            currentLicense.ExpiresAt.HasValue ? Math.Max(0, (int)Math.Ceiling((currentLicense.ExpiresAt.Value - DateTime.Now).TotalDays)) : 0;

        /// <summary>Reads the stored key; it stays inactive until the server confirms it.</summary>
        internal static void LoadLicense()
        {
            StoredKey stored = null;
            // Any read or parse failure, such as a missing file or bad JSON, leaves stored null.
            // This selects the no-licence message, while a stored key selects the unconfirmed one.
            try { stored = JsonSerializer.Deserialize<StoredKey>(File.ReadAllText(StoreFile)); } catch { }
            currentLicense = Inactive(stored?.LicenseKey, stored?.Email,
                string.IsNullOrEmpty(stored?.LicenseKey) ? "No licence: sign in with your key." : "The licence has not been confirmed by the licence server.");
        }

        /// <summary>
        /// A fresh inactive record with no plan or expiry, used after loading, on request failures
        /// and after deactivation.
        /// </summary>
        private static LicenseInfo Inactive(string key, string email, string status) =>
            new LicenseInfo { LicenseKey = key, Email = email, StatusMessage = status };

        /// <summary>
        /// Overwrites the whole file; every caller swallows write errors so a failed save does not
        /// stop the request.
        /// </summary>
        private static void Store(string key, string email)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            File.WriteAllText(StoreFile, JsonSerializer.Serialize(new StoredKey { LicenseKey = key, Email = email }));
        }

        /// <summary>
        /// Replacing before invoking lets handlers read the new currentLicense.
        /// </summary>
        private static void Set(LicenseInfo info)
        {
            currentLicense = info;
            Changed?.Invoke();
        }

        /// <summary>Posts to the licence server; returns the reply or the reason it failed.</summary>
        private static async Task<(JsonElement? reply, string error)> PostAsync(string path, object body)
        {
            // Failures come back as text instead of exceptions, so callers only test whether error
            // is null.
            try
            {
                var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
                using (var response = await http.PostAsync(ServerUrl + path, content).ConfigureAwait(false))
                {
                    string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    JsonElement? reply = null;
                    // A body that is not JSON leaves reply null, and then even a 2xx status counts
                    // as refused.
                    try { reply = JsonDocument.Parse(text).RootElement; } catch { }
                    if (response.IsSuccessStatusCode && reply != null) return (reply, null);
                    // Prefers an "error" property of an object reply, else the raw body; a 403
                    // with {"error":"Expired"} gives "refused the request (403): Expired".
                    string why = reply?.ValueKind == JsonValueKind.Object && reply.Value.TryGetProperty("error", out var e) ? e.GetString() : text;
                    return (null, "The licence server refused the request (" + (int)response.StatusCode + "): " + why);
                }
            }
            catch (Exception ex)
            {
                // Timeouts and network errors arrive here; the inner exception's message is used
                // when there is one.
                return (null, "The licence server could not be reached: " + (ex.InnerException ?? ex).Message);
            }
        }

        private static LicenseInfo FromReply(JsonElement r, string key, string email)
        {
            // A missing or non-string property reads as null.
            string Text(string name) => r.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            // Only a JSON true activates; the string "true" or the number 1 leave the licence
            // inactive.
            bool active = r.TryGetProperty("active", out var a) && a.ValueKind == JsonValueKind.True;
            // An unparsable or missing expiry leaves ExpiresAt null, which DaysLeft shows as 0 and
            // WriteExpiryReminder ignores.
            return new LicenseInfo
            {
                IsActive = active,
                StatusMessage = Text("status") ?? (active ? "Active" : "Not active"),
                ExpiresAt = DateTime.TryParse(Text("expires"), out var d) ? d : (DateTime?)null,
                LicenseKey = key,
                Email = email,
                Plan = Text("plan"),
                Payload = Text("account"),
                Signature = Text("trial"),
            };
        }

        private static bool IsEmail(string email)
        {
            email = email?.Trim() ?? "";
            int at = email.IndexOf('@');
            return at > 0 && email.IndexOf('.', at) > at + 1 && !email.EndsWith(".") && email.IndexOf(' ') < 0;
        }

        internal static async Task<string> ActivateAsync(string key, string email)
        {
            // Trimming comes before validation, so stored and posted values carry no outer spaces.
            key = key?.Trim(); email = email?.Trim();
            if (string.IsNullOrEmpty(key)) return "Enter the licence key.";
            if (!IsEmail(email)) return "Enter a valid e-mail address.";
            // Saved before the server answers, so the form is refilled next time even if
            // activation fails.
            try { Store(key, email); } catch { }
            var (reply, error) = await PostAsync("activate", new { key, email, machine = Environment.MachineName });
            if (error != null) { Set(Inactive(key, email, error)); return error; }
            Set(FromReply(reply.Value, key, email));
            // A valid but inactive reply returns the server's status as the error text; null means
            // active.
            return currentLicense.IsActive ? null : currentLicense.StatusMessage;
        }

        internal static async Task<string> DeactivateAsync()
        {
            // On error nothing changes, and the current record stays as it was.
            var (_, error) = await PostAsync("deactivate", new { key = currentLicense.LicenseKey, email = currentLicense.Email, machine = Environment.MachineName });
            if (error != null) return error;
            // Key and e-mail are kept so the form can activate again.
            Set(Inactive(currentLicense.LicenseKey, currentLicense.Email, "The licence was deactivated on this computer."));
            return null;
        }

        /// <summary>Asks the server to send the key of this e-mail; returns the text to show.</summary>
        internal static async Task<string> LookupAsync(string email)
        {
            var (reply, error) = await PostAsync("lookup", new { email });
            if (error != null) return error;
            // A reply without "message" gets a default text.
            return reply.Value.TryGetProperty("message", out var m) ? m.GetString() : "The request was sent.";
        }

        internal static async Task<string> RegisterAsync(string email, string password)
        {
            // IsEmail tests a trimmed copy, but the e-mail is posted and stored as given.
            if (!IsEmail(email)) return "Enter a valid e-mail address.";
            if (string.IsNullOrEmpty(password)) return "Enter a password.";
            var (reply, error) = await PostAsync("register", new { email, password, machine = Environment.MachineName });
            if (error != null) return error;
            // With no "key" in the reply, null is stored and kept as the key.
            string key = reply.Value.TryGetProperty("key", out var k) ? k.GetString() : null;
            try { Store(key, email); } catch { }
            Set(FromReply(reply.Value, key, email));
            // Returns null whenever the server answered with success, even if the reply is not
            // active.
            return null;
        }

        /// <summary>Confirms the stored key with the server; without a reply the licence stays inactive.</summary>
        internal static async Task RefreshAsync()
        {
            // Without a key nothing is sent, the record is left alone and Changed is not raised.
            if (string.IsNullOrEmpty(currentLicense.LicenseKey)) return;
            var (reply, error) = await PostAsync("check", new { key = currentLicense.LicenseKey, email = currentLicense.Email, machine = Environment.MachineName });
            // The record is replaced either way, so a network failure turns an active licence
            // inactive, with the error as its status.
            Set(error != null
                ? Inactive(currentLicense.LicenseKey, currentLicense.Email, error)
                : FromReply(reply.Value, currentLicense.LicenseKey, currentLicense.Email));
        }

        /// <summary>A reminder when an active licence ends within two weeks, otherwise null.</summary>
        internal static string WriteExpiryReminder()
        {
            // Only an active licence with an expiry passes; 14 days left still gives text, 15
            // gives null.
            if (!currentLicense.IsActive || !currentLicense.ExpiresAt.HasValue || DaysLeft > 14) return null;
            string text = "The licence expires in " + DaysLeft + " days (" + currentLicense.ExpiresAt.Value.ToShortDateString() + ").";
            CadExporter.WriteToEditor(text);
            return text;
        }

        /// <summary>Sends one line of the usage and error log to the licence server, without waiting.</summary>
        internal static void SendLog(string kind, string text)
        {
            // The task is discarded; PostAsync turns failures into returned text, which is dropped
            // here.
            _ = PostAsync("log", new { kind, text, version = LorveNex.Main.Entry.Version, machine = Environment.MachineName });
        }
    }
}
