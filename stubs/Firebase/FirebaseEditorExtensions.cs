// Stands in for Firebase.Unity.Editor's FirebaseEditorExtensions: the URL is only kept, nothing connects.
namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(FirebaseApp app, string url)
        {
            app.databaseUrl = url;
        }
    }
}
