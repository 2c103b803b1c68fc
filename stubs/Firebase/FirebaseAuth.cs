// Stands in for Firebase Authentication: the user signed in on this machine (GAME_USER_ID); no credentials are checked.
using System;

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        public FirebaseUser CurrentUser { get; } = new FirebaseUser();
    }

    public class FirebaseUser
    {
        public string UserId => Environment.GetEnvironmentVariable("GAME_USER_ID") ?? "local-user";
    }
}
