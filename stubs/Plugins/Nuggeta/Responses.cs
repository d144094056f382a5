// Stand-in for the Nuggeta SDK's answers (com.nuggeta.ngdl.nobjects.response): one message type and
// one status enum per request of NuggetaPlug, with the getters and the status values that
// NuggetaManager.cs reads.
using com.nuggeta.ngdl.nobjects;

namespace com.nuggeta.ngdl.nobjects.response
{
    public enum SignUpStatus { ACCOUNT_CREATED, ACCOUNT_ALREADY_EXISTS, INVALID_CALL, INTERNAL_ERROR }
    public enum LoginStatus { CONNECTED, INVALID_LOGIN, ALREADY_CONNECTED, INVALID_CALL, INTERNAL_ERROR }
    public enum ThirdPartyLoginStatus { CONNECTED, INVALID_LOGIN, ALREADY_CONNECTED, INVALID_CALL, INTERNAL_ERROR }
    public enum LogoutStatus { SUCCESS, FAILURE, INTERNAL_ERROR }
    public enum GetPlayerProfileStatus { SUCCESS, FAILURE, INVALID_CALL, INTERNAL_ERROR }
    public enum SavePlayerProfileStatus { SUCCESS, INVALID_CALL, INTERNAL_ERROR }
    public enum CreateGameStatus { SUCCESS, INVALID_CALL, INTERNAL_ERROR }
    public enum LoadGameStatus { SUCCESS, INVALID_CALL, INTERNAL_ERROR, NOT_SUPPORTED_IN_CONNECTED_MODE, UNKNOWN_GAME_ID }
    public enum SaveGameStatus { SUCCESS, INVALID_CALL, INTERNAL_ERROR, NOT_SUPPORTED_IN_CONNECTED_MODE, UNKNOWN_GAME_ID }
    public enum PublishThirdPartyMessageStatus { SUCCESS, THIRD_PARTY_AUTHENTICATION_REQUIRED, INVALID_CALL, INTERNAL_ERROR }

    public class SignUpResponse : Message
    {
        private readonly SignUpStatus status;
        private readonly NuggetaPlayer player;
        internal SignUpResponse(SignUpStatus status, NuggetaPlayer player) { this.status = status; this.player = player; }
        public SignUpStatus getSignUpStatus() { return status; }
        /// <summary>The account created; null unless ACCOUNT_CREATED.</summary>
        public NuggetaPlayer getPlayer() { return player; }
    }

    public class LoginResponse : Message
    {
        private readonly LoginStatus status;
        private readonly NuggetaPlayer player;
        internal LoginResponse(LoginStatus status, NuggetaPlayer player) { this.status = status; this.player = player; }
        public LoginStatus getLoginStatus() { return status; }
        /// <summary>The account logged in (CONNECTED, ALREADY_CONNECTED), else null.</summary>
        public NuggetaPlayer getPlayer() { return player; }
    }

    public class ThirdPartyLoginResponse : Message
    {
        private readonly ThirdPartyLoginStatus status;
        private readonly NuggetaPlayer player;
        internal ThirdPartyLoginResponse(ThirdPartyLoginStatus status, NuggetaPlayer player) { this.status = status; this.player = player; }
        public ThirdPartyLoginStatus getThirdPartyLoginStatus() { return status; }
        /// <summary>The account logged in (CONNECTED, ALREADY_CONNECTED), else null.</summary>
        public NuggetaPlayer getPlayer() { return player; }
    }

    public class LogoutResponse : Message
    {
        private readonly LogoutStatus status;
        internal LogoutResponse(LogoutStatus status) { this.status = status; }
        public LogoutStatus getLogoutStatus() { return status; }
    }

    public class GetPlayerProfileResponse : Message
    {
        private readonly GetPlayerProfileStatus status;
        private readonly PlayerProfile profile;
        internal GetPlayerProfileResponse(GetPlayerProfileStatus status, PlayerProfile profile) { this.status = status; this.profile = profile; }
        public GetPlayerProfileStatus getGetPlayerProfileStatus() { return status; }
        /// <summary>A copy of the logged-in account's profile; null unless SUCCESS.</summary>
        public PlayerProfile getProfile() { return profile; }
    }

    public class SavePlayerProfileResponse : Message
    {
        private readonly SavePlayerProfileStatus status;
        internal SavePlayerProfileResponse(SavePlayerProfileStatus status) { this.status = status; }
        public SavePlayerProfileStatus getSavePlayerProfileStatus() { return status; }
    }

    public class CreateGameResponse : Message
    {
        private readonly CreateGameStatus status;
        private readonly string gameId;
        internal CreateGameResponse(CreateGameStatus status, string gameId) { this.status = status; this.gameId = gameId; }
        public CreateGameStatus getCreateGameStatus() { return status; }
        /// <summary>The new game's id; empty unless SUCCESS.</summary>
        public string getGameId() { return gameId; }
    }

    public class LoadGameResponse : Message
    {
        private readonly LoadGameStatus status;
        private readonly Game game;
        internal LoadGameResponse(LoadGameStatus status, Game game) { this.status = status; this.game = game; }
        public LoadGameStatus getLoadGameStatus() { return status; }
        /// <summary>A copy of the stored game; null unless SUCCESS.</summary>
        public Game getGame() { return game; }
    }

    public class SaveGameResponse : Message
    {
        private readonly SaveGameStatus status;
        internal SaveGameResponse(SaveGameStatus status) { this.status = status; }
        public SaveGameStatus getSaveGameStatus() { return status; }
    }

    public class PublishThirdPartyMessageResponse : Message
    {
        private readonly PublishThirdPartyMessageStatus status;
        internal PublishThirdPartyMessageResponse(PublishThirdPartyMessageStatus status) { this.status = status; }
        public PublishThirdPartyMessageStatus getPublishThirdPartyMessageStatus() { return status; }
    }
}
