// Stand-in for the Nuggeta SDK's network objects (com.nuggeta.ngdl.nobjects): the messages that
// NuggetaPlug.pump() returns, the account, its profile and its saved game, as NuggetaManager.cs
// reads them. The objects travel by value, as over a network: each answer carries its own copy.
namespace com.nuggeta.ngdl.nobjects
{
    /// <summary>Base type of everything NuggetaPlug.pump() returns.</summary>
    public abstract class Message
    {
    }

    /// <summary>The connection started by NuggetaPlug.start() is up.</summary>
    public class ConnectionReady : Message
    {
    }

    /// <summary>The connection started by NuggetaPlug.start() could not be made.</summary>
    public class ConnectionFail : Message
    {
    }

    /// <summary>Where a third-party login comes from.</summary>
    public enum LoginSource
    {
        FACEBOOK
    }

    /// <summary>An account as the server reports it in a login or sign-up answer.</summary>
    public class NuggetaPlayer
    {
        private readonly string name;
        private readonly string thirdPartyId;

        internal NuggetaPlayer(string name, string thirdPartyId)
        {
            this.name = name;
            this.thirdPartyId = thirdPartyId;
        }

        public string getName()
        {
            return name;
        }

        /// <summary>The id given by the third party (Facebook) for an account made by a third-party login, else empty.</summary>
        public string getThirdPartyId()
        {
            return thirdPartyId;
        }
    }

    /// <summary>A player's online profile: the id of the player's saved game, empty when there is none.</summary>
    public class PlayerProfile
    {
        private string savedGameId = string.Empty;

        public string getSavedGameId()
        {
            return savedGameId;
        }

        public void setSavedGameId(string savedGameId)
        {
            this.savedGameId = savedGameId;
        }

        internal PlayerProfile Copy()
        {
            PlayerProfile copy = new PlayerProfile();
            copy.savedGameId = savedGameId;
            return copy;
        }
    }

    /// <summary>A saved game on the server. The game only keeps it and hands it back to NuggetaPlug.saveGame.</summary>
    public class Game
    {
        internal readonly string Id;

        internal Game(string id)
        {
            Id = id;
        }

        internal Game Copy()
        {
            return new Game(Id);
        }
    }
}
