/*
 * Read-only view of a test result: its state, message, logs, names and id, whether it executed,
 * succeeded or was ignored, its duration and its stack trace.
 */
using UnityEngine;

public interface ITestResult {
	UnityTest.TestResultState ResultState {
		get;
	}

	string Message {
		get;
	}

	string Logs {
		get;
	}

	bool Executed {
		get;
	}

	string Name {
		get;
	}

	string FullName {
		get;
	}

	string Id {
		get;
	}

	bool IsSuccess {
		get;
	}

	double Duration {
		get;
	}

	string StackTrace {
		get;
	}

	bool IsIgnored {
		get;
	}
}
