// Stands in for the Firebase app and its editor set-up: dependencies are always available and the database URL is only recorded.
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableOther }

	public class FirebaseApp
	{
		public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
		public string DatabaseUrl { get; internal set; }

		public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}

namespace Firebase.Unity.Editor
{
	public static class FirebaseEditorExtensions
	{
		public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
		{
			app.DatabaseUrl = databaseUrl;
		}
	}
}
