// Stands in for the Firebase SDK's FirebaseApp: one default app that keeps the database URL it is given.
namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        internal string databaseUrl;
    }
}
