// Stand-in for the Facepunch-style Steamworks C# API (no package registry serves it): Steamworks.SteamUser, voice capture and auth tickets of the signed-in user.
// No Steam client runs on this machine, so nothing here reaches one; only what the game calls is here.
// There is no signed-in user: no voice is recorded or decoded (0 bytes, sample rate 0) and no auth ticket is issued (null).
using System.IO;
using System.Threading.Tasks;

namespace Steamworks
{
    public static class SteamUser
    {
        public static bool VoiceRecord
        {
            get => false;
            set { }
        }

        public static uint OptimalSampleRate => 0;

        public static uint SampleRate
        {
            get => 0;
            set { }
        }

        public static int ReadVoiceData(Stream stream)
        {
            return 0;
        }

        public static int DecompressVoice(Stream input, int length, Stream output)
        {
            return 0;
        }

        public static Task<AuthTicket> GetAuthTicketForWebApiAsync(string identity)
        {
            return Task.FromResult<AuthTicket>(null);
        }
    }
}
