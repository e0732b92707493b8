// Stand-in for OpenTok's server SDK (OpenTokSDK) and Xamarin.Forms.OpenTok's CrossOpenTok, which no
// registry serves here: only the members that VideoCallService calls.
using System;

namespace OpenTokSDK
{
    public enum MediaMode { RELAYED, ROUTED }
    public enum ArchiveMode { MANUAL, ALWAYS }
    public enum Role { SUBSCRIBER, PUBLISHER, MODERATOR }

    public class Session
    {
        public string Id { get; set; }
    }

    public class OpenTok
    {
        public int ApiKey { get; }
        public string ApiSecret { get; }

        public OpenTok(int apiKey, string apiSecret)
        {
            ApiKey = apiKey;
            ApiSecret = apiSecret;
        }

        public Session CreateSession(string location, MediaMode mediaMode, ArchiveMode archiveMode)
        {
            return new Session { Id = "1_" + ApiKey + "_" + Guid.NewGuid().ToString("N") };
        }

        public string GenerateToken(string sessionId, Role role)
        {
            return "T1==" + sessionId + "&role=" + role.ToString().ToLowerInvariant() + "&nonce=" + Guid.NewGuid().ToString("N");
        }
    }
}

namespace Xamarin.Forms.OpenTok.Service
{
    public class OpenTokService
    {
        public string ApiKey { get; set; }
        public string SessionId { get; set; }
        public string UserToken { get; set; }

        // The session that TryStartSession started, null while none is on.
        public string StartedSessionId { get; private set; }

        // Whether the camera and microphone are granted; only a test refuses them.
        public bool PermissionsGranted { get; set; } = true;

        public bool CheckPermissions() => PermissionsGranted;

        public bool TryStartSession()
        {
            if (string.IsNullOrEmpty(ApiKey) || string.IsNullOrEmpty(SessionId) || string.IsNullOrEmpty(UserToken)
                || !UserToken.StartsWith("T1==" + SessionId + "&"))
                return false;
            StartedSessionId = SessionId;
            Console.WriteLine("[VIDEO] session " + SessionId + " on");
            return true;
        }
    }

    public static class CrossOpenTok
    {
        public static OpenTokService Current { get; } = new OpenTokService();
    }
}
