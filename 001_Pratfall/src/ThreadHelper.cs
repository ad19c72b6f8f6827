/*
 * Stores the calling thread's managed id and tests later threads against it.
 */
using System;

public class ThreadHelper {
	public static int MainThreadId { get; private set; }
	public static void InitFromMainThread() {
		MainThreadId = Environment.CurrentManagedThreadId;
	}

	public static bool IsMainThread() => Environment.CurrentManagedThreadId == MainThreadId;
}
