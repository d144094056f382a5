// Stand-in for the Nuggeta server that NuggetaPlug talks to: the accounts, profiles and saved games
// of this run, kept in memory and shared by every plug. Each answer is computed from the request,
// the plug's session and what is stored.
using System.Collections.Generic;
using com.nuggeta.ngdl.nobjects;
using com.nuggeta.ngdl.nobjects.response;

namespace com.nuggeta.impl.network.plug
{
    internal static class InMemoryServer
    {
        /// <summary>The account a plug is logged in with, null when logged out.</summary>
        internal class Session
        {
            public Account Account;
        }

        internal class Account
        {
            public string Name;
            public string Password;        // null for an account made by a third-party login
            public string ThirdPartyId = string.Empty;
            public PlayerProfile Profile;

            public NuggetaPlayer ToPlayer()
            {
                return new NuggetaPlayer(Name, ThirdPartyId);
            }
        }

        private class StoredGame
        {
            public Account Owner;
            public Game Game;
        }

        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private static readonly Dictionary<string, StoredGame> games = new Dictionary<string, StoredGame>();
        private static int gamesCreated;

        internal static Message SignUp(string login, string password, PlayerProfile profile)
        {
            if (string.IsNullOrEmpty(login))
            {
                return new SignUpResponse(SignUpStatus.INVALID_CALL, null);
            }
            if (accounts.ContainsKey(login))
            {
                return new SignUpResponse(SignUpStatus.ACCOUNT_ALREADY_EXISTS, null);
            }
            // Signing up does not log in: the account is only created.
            Account account = new Account();
            account.Name = login;
            account.Password = password ?? string.Empty;
            account.Profile = profile != null ? profile.Copy() : new PlayerProfile();
            accounts.Add(login, account);
            return new SignUpResponse(SignUpStatus.ACCOUNT_CREATED, account.ToPlayer());
        }

        internal static Message Login(Session session, string login, string password)
        {
            if (string.IsNullOrEmpty(login))
            {
                return new LoginResponse(LoginStatus.INVALID_CALL, null);
            }
            if (session.Account != null)
            {
                return new LoginResponse(LoginStatus.ALREADY_CONNECTED, session.Account.ToPlayer());
            }
            Account account;
            if (!accounts.TryGetValue(login, out account) || account.Password == null || account.Password != (password ?? string.Empty))
            {
                return new LoginResponse(LoginStatus.INVALID_LOGIN, null);
            }
            session.Account = account;
            return new LoginResponse(LoginStatus.CONNECTED, account.ToPlayer());
        }

        /// <summary>
        /// There is no third party here: the user signed in to it on this device is one stand-in user per
        /// source, whose id is the source's name followed by "-user" (for Facebook "facebook-user"). The
        /// first login makes an account of that name tied to that id; the next ones log in to it.
        /// </summary>
        internal static Message ThirdPartyLogin(Session session, LoginSource source)
        {
            if (session.Account != null)
            {
                return new ThirdPartyLoginResponse(ThirdPartyLoginStatus.ALREADY_CONNECTED, session.Account.ToPlayer());
            }
            string thirdPartyId = source.ToString().ToLowerInvariant() + "-user";
            Account account;
            if (!accounts.TryGetValue(thirdPartyId, out account))
            {
                account = new Account();
                account.Name = thirdPartyId;
                account.ThirdPartyId = thirdPartyId;
                account.Profile = new PlayerProfile();
                accounts.Add(thirdPartyId, account);
            }
            else if (account.ThirdPartyId != thirdPartyId)
            {
                // The name belongs to an account signed up with a password.
                return new ThirdPartyLoginResponse(ThirdPartyLoginStatus.INVALID_LOGIN, null);
            }
            session.Account = account;
            return new ThirdPartyLoginResponse(ThirdPartyLoginStatus.CONNECTED, account.ToPlayer());
        }

        internal static Message Logout(Session session)
        {
            if (session.Account == null)
            {
                return new LogoutResponse(LogoutStatus.FAILURE);
            }
            session.Account = null;
            return new LogoutResponse(LogoutStatus.SUCCESS);
        }

        internal static Message GetPlayerProfile(Session session)
        {
            if (session.Account == null)
            {
                return new GetPlayerProfileResponse(GetPlayerProfileStatus.INVALID_CALL, null);
            }
            return new GetPlayerProfileResponse(GetPlayerProfileStatus.SUCCESS, session.Account.Profile.Copy());
        }

        internal static Message SavePlayerProfile(Session session, PlayerProfile profile)
        {
            if (session.Account == null || profile == null)
            {
                return new SavePlayerProfileResponse(SavePlayerProfileStatus.INVALID_CALL);
            }
            session.Account.Profile = profile.Copy();
            return new SavePlayerProfileResponse(SavePlayerProfileStatus.SUCCESS);
        }

        /// <summary>A new empty game owned by the logged-in account. The profile is not changed: the caller records the id.</summary>
        internal static Message CreateGame(Session session)
        {
            if (session.Account == null)
            {
                return new CreateGameResponse(CreateGameStatus.INVALID_CALL, string.Empty);
            }
            gamesCreated++;
            string id = "game-" + gamesCreated;
            StoredGame stored = new StoredGame();
            stored.Owner = session.Account;
            stored.Game = new Game(id);
            games.Add(id, stored);
            return new CreateGameResponse(CreateGameStatus.SUCCESS, id);
        }

        internal static Message LoadGame(Session session, string gameId)
        {
            if (session.Account == null || string.IsNullOrEmpty(gameId))
            {
                return new LoadGameResponse(LoadGameStatus.INVALID_CALL, null);
            }
            StoredGame stored;
            if (!games.TryGetValue(gameId, out stored) || stored.Owner != session.Account)
            {
                return new LoadGameResponse(LoadGameStatus.UNKNOWN_GAME_ID, null);
            }
            return new LoadGameResponse(LoadGameStatus.SUCCESS, stored.Game.Copy());
        }

        internal static Message SaveGame(Session session, Game game)
        {
            if (session.Account == null || game == null)
            {
                return new SaveGameResponse(SaveGameStatus.INVALID_CALL);
            }
            StoredGame stored;
            if (!games.TryGetValue(game.Id, out stored) || stored.Owner != session.Account)
            {
                return new SaveGameResponse(SaveGameStatus.UNKNOWN_GAME_ID);
            }
            stored.Game = game.Copy();
            return new SaveGameResponse(SaveGameStatus.SUCCESS);
        }

        /// <summary>Succeeds when the logged-in account is the third-party account with that id; the post goes nowhere.</summary>
        internal static Message PublishThirdPartyMessage(Session session, string thirdPartyId)
        {
            if (session.Account == null)
            {
                return new PublishThirdPartyMessageResponse(PublishThirdPartyMessageStatus.INVALID_CALL);
            }
            if (session.Account.ThirdPartyId == string.Empty || session.Account.ThirdPartyId != thirdPartyId)
            {
                return new PublishThirdPartyMessageResponse(PublishThirdPartyMessageStatus.THIRD_PARTY_AUTHENTICATION_REQUIRED);
            }
            return new PublishThirdPartyMessageResponse(PublishThirdPartyMessageStatus.SUCCESS);
        }
    }
}
