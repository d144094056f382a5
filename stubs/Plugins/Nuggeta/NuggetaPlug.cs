// Stand-in for the Nuggeta SDK's client connection (com.nuggeta.network.NuggetaPlug). No network:
// the requests go to the in-memory server of this run (InMemoryServer) and each answer is queued
// for the next pump(), as the real plug delivers the server's messages.
using System.Collections.Generic;
using com.nuggeta.impl.network.plug;
using com.nuggeta.ngdl.nobjects;

namespace com.nuggeta.network
{
    /// <summary>
    /// A request made while the connection is not open reaches no server and gets no answer.
    /// </summary>
    public class NuggetaPlug
    {
        private readonly string url;
        private readonly List<Message> incoming = new List<Message>();
        private readonly InMemoryServer.Session session = new InMemoryServer.Session();
        private bool connected;

        /// <param name="url">"nuggeta://" followed by the application id.</param>
        public NuggetaPlug(string url)
        {
            this.url = url;
        }

        /// <summary>Opens the connection: ConnectionReady comes with the next pump, or ConnectionFail when the url is not a nuggeta:// one.</summary>
        public void start()
        {
            connected = url != null && url.StartsWith("nuggeta://") && url.Length > "nuggeta://".Length;
            incoming.Add(connected ? (Message)new ConnectionReady() : new ConnectionFail());
        }

        /// <summary>Closes the connection: the session ends, and no answer comes any more.</summary>
        public void stop()
        {
            connected = false;
            session.Account = null;
            incoming.Clear();
        }

        /// <summary>The messages received since the last pump, oldest first; never null.</summary>
        public List<Message> pump()
        {
            List<Message> messages = new List<Message>(incoming);
            incoming.Clear();
            return messages;
        }

        public void signUp(string login, string password, PlayerProfile profile)
        {
            if (connected) incoming.Add(InMemoryServer.SignUp(login, password, profile));
        }

        public void login(string login, string password)
        {
            if (connected) incoming.Add(InMemoryServer.Login(session, login, password));
        }

        public void thirdPartyLogin(LoginSource source)
        {
            if (connected) incoming.Add(InMemoryServer.ThirdPartyLogin(session, source));
        }

        public void logout()
        {
            if (connected) incoming.Add(InMemoryServer.Logout(session));
        }

        public void getPlayerProfile()
        {
            if (connected) incoming.Add(InMemoryServer.GetPlayerProfile(session));
        }

        public void savePlayerProfile(PlayerProfile profile)
        {
            if (connected) incoming.Add(InMemoryServer.SavePlayerProfile(session, profile));
        }

        public void createGame()
        {
            if (connected) incoming.Add(InMemoryServer.CreateGame(session));
        }

        public void loadGame(string gameId)
        {
            if (connected) incoming.Add(InMemoryServer.LoadGame(session, gameId));
        }

        public void saveGame(Game game)
        {
            if (connected) incoming.Add(InMemoryServer.SaveGame(session, game));
        }

        /// <summary>Posts on the third-party (Facebook) wall of the logged-in account; nothing is sent anywhere.</summary>
        public void publishThirdPartyMessage(string thirdPartyId, string title, string message, string link, string picture)
        {
            if (connected) incoming.Add(InMemoryServer.PublishThirdPartyMessage(session, thirdPartyId));
        }
    }
}
