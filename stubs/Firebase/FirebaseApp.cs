// Stands in for the Firebase app, its editor set-up and its task extension: dependencies are always available, the database URL is not needed,
// and a main-thread continuation runs on the game loop.
using System;
using System.Threading;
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

namespace Firebase.Extensions
{
	public static class TaskExtension
	{
		public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
		{
			return task.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.None, UnityEngine.Engine.MainThread);
		}
	}
}
