// Stands in for the Firebase app and its editor set-up: dependencies are always available and the database URL is not needed.
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus { Available }

	public class FirebaseApp
	{
		public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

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
		public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl) { }
	}
}
